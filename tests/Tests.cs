namespace Tests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Builds.Event.Script;
	using Talvera.Ad.ADG.Movie;
	using static Talvera.Ad.ADG.Movie.MovieCallBack;
	using UnityEngine;
	using Xunit;

	public class Tests
	{
		static void Frames(int count, float seconds = 0f, bool online = true)
		{
			Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			for(var i = 0; i < count; i++)
			{
				MonoBehaviour.RunFrame(seconds);
			}
		}

		static ADGMovieManager Manager(out List<MovieCallBack> log)
		{
			var calls = log = new List<MovieCallBack>();
			var manager = new GameObject().AddComponent<ADGMovieManager>();
			foreach(var call in Enum.GetValues<MovieCallBack>())
			{
				manager.CallBack[call] += () => calls.Add(call);
			}
			return manager;
		}

		[Fact]
		public void RenamedCharacterShowsNewName()
		{
			var character = new GameObject().AddComponent<DynamicCharacter>();
			character.UpdateName("Noa");
			Assert.Equal("Noa", character.NameText);
		}

		[Fact]
		public void StartUpWaitsForNetworkThenLoads()
		{
			Frames(0, 0f, false);
			var manager = Manager(out var log);
			Frames(3, 1f, false);
			Assert.Empty(log);
			Frames(2);
			Assert.Equal(new[] { LoadStarted, LoadResult, Received }, log);
			Assert.True(manager.IsLoaded);
			Assert.Same(manager, ADGMovieManager.Instance);
		}

		[Fact]
		public void MessagesRunOnUpdateInOrderReceived()
		{
			var manager = Manager(out var log);
			Frames(2);
			log.Clear();
			foreach(var name in new[] { "LoadResult", "LoadStart", "DidExpired", "DidClose", "DidComplete", "DidFail", "DidFailToShow", "DidFailToLoad", "DidReceive" })
			{
				manager.gameObject.SendMessage("VAMP" + name, "placement,network");
			}
			Assert.Empty(log);
			Frames(1);
			Assert.Equal(Enum.GetValues<MovieCallBack>().Reverse(), log.Take(9));
		}

		[Fact]
		public void ShowRunsOnCompleteOnceAfterReload()
		{
			var manager = Manager(out _);
			Frames(2);
			var states = new List<bool>();
			manager.Show(() => states.Add(manager.IsShowing || !VAMPUnitySDK.isReady()));
			Assert.True(manager.IsShowing);
			Frames(2);
			Frames(0, 0f, false);
			manager.Show(() => states.Add(true));
			Frames(1);
			Assert.False(manager.IsShowing);
			manager.Show();
			Frames(2);
			Assert.Equal(new[] { false }, states);
			var idle = Manager(out _);
			idle.Show(() => states.Add(true));
			Assert.False(idle.IsShowing);
			Frames(2);
			Assert.Single(states);
		}

		[Fact]
		public void FailedOrExpiredAdsAreReloaded()
		{
			var manager = Manager(out var log);
			Frames(2);
			manager.Show();
			Frames(2, 0f, false);
			Assert.False(manager.IsLoaded);
			log.Clear();
			Frames(1, 29f);
			Frames(1, 2f, false);
			Assert.Empty(log);
			Frames(2);
			Assert.Equal(1, log.Count(call => call == LoadStarted));
			Assert.True(manager.IsLoaded);

			log.Clear();
			manager.gameObject.SendMessage("VAMPDidFailToLoad", "error,placement");
			Frames(1);
			Assert.Equal(LoadStarted, log[1]);

			log.Clear();
			Frames(1, 3600f);
			Frames(1);
			Assert.Equal(new[] { Expired, LoadStarted, LoadResult, Received }, log);
			Assert.True(manager.IsLoaded);
		}
	}
}
