/*
 * Drives a video ad SDK through VAMPUnitySDK: it initializes once the device is online, keeps an
 * ad loaded, and shows one on request. SDK notifications reach the VAMP* methods, which only
 * enqueue a MovieCallBack value. Update drains that queue and invokes the matching delegate in
 * CallBack. Handlers set in the constructor reload the ad and clear IsShowing after a close or a
 * failure, and Show adds a one-shot completion handler on Closed.
 */
namespace Talvera.Ad.ADG.Movie
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Util.Singleton;

	[DefaultExecutionOrder(999)]
	public class ADGMovieManager : SingletonMonoBehaviour<ADGMovieManager>
	{
		/// <summary>
		/// Holds one multicast delegate per MovieCallBack value, and callers may add their own
		/// handlers with +=.
		/// </summary>
		public readonly Dictionary<MovieCallBack,System.Action> CallBack;
		[SerializeField, Tooltip("Android用のページID")]
		string AndroidPlacementId;
		[SerializeField, Tooltip("iOS用のページID")]
		string IOSPlacementId;

		private readonly Queue<MovieCallBack> ReceiveMsg = new Queue<MovieCallBack>();
		System.Action pendingOnComplete;

		public ADGMovieManager()
		{
			// Every enum value gets a null entry first, so later indexing and += never hit a
			// missing key.
			CallBack = new Dictionary<MovieCallBack, System.Action>();
			foreach(MovieCallBack call in System.Enum.GetValues(typeof(MovieCallBack)))
			{
				CallBack.Add(call,null);
			}
			// These Closed handlers run before any wrapper that Show adds later, because combined
			// delegates run in subscription order.
			CallBack[MovieCallBack.Closed] += VAMPUnitySDK.load;
			CallBack[MovieCallBack.Closed] += () => IsShowing = false;
			// When the device is offline, the reload waits in OnFailedReLoadAsync; otherwise it
			// retries at once.
			CallBack[MovieCallBack.FailedToLoad] += () =>
			{
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					StartCoroutine(OnFailedReLoadAsync());
				}
				else
				{
					VAMPUnitySDK.load();
				}
			};
			// A failed show also removes the pending completion wrapper, so that show's onComplete
			// never runs.
			System.Action onShowFailed = () =>
			{
				VAMPUnitySDK.load();
				IsShowing = false;
				CallBack[MovieCallBack.Closed] -= pendingOnComplete;
			};
			CallBack[MovieCallBack.FailedToShow] += onShowFailed;
			CallBack[MovieCallBack.Failed] += onShowFailed;
		}

		public bool IsLoaded { get; private set; }
		string PlacementId => AndroidPlacementId;
		public bool IsShowing { get; private set; }

		protected override void Initialize()
		{
			base.Initialize();
			VAMPUnitySDK.setDebugMode(false);
			StartCoroutine(InitAsync());
		}

		/// <summary>
		/// Polls once per frame until the network is reachable, then initializes and requests a
		/// load only if no ad is ready yet.
		/// </summary>
		IEnumerator InitAsync()
		{
			while(Application.internetReachability == NetworkReachability.NotReachable)
			{
				yield return null;
			}
			VAMPUnitySDK.initVAMP(gameObject,PlacementId);
			if(!VAMPUnitySDK.isReady())
			{
				VAMPUnitySDK.load();
			}
		}

		/// <summary>
		/// Waits 30 seconds, then further frames until the device is online, and skips the load if
		/// an ad became ready in the meantime.
		/// </summary>
		IEnumerator OnFailedReLoadAsync()
		{
			yield return new WaitForSeconds(30f);
			while(Application.internetReachability == NetworkReachability.NotReachable)
			{
				yield return null;
			}
			if(!VAMPUnitySDK.isReady())
			{
				VAMPUnitySDK.load();
			}
		}

		/// <summary>
		/// Each VAMP* handler ignores its string argument and only queues the event; the handlers
		/// in CallBack run later, in Update.
		/// </summary>
		void VAMPDidReceive(string placementId_adnwName)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.Received);
			}
		}

		void VAMPDidFailToLoad(string error_placementId)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.FailedToLoad);
			}
		}

		void VAMPDidFailToShow(string error_placementId)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.FailedToShow);
			}
		}

		//動画の再生に失敗した際
		void VAMPDidFail(string placementId_error)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.Failed);
			}
		}

		//再生完了して再生終了
		void VAMPDidComplete(string placementId_adnwName)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.Completed);
			}
		}

		void VAMPDidClose(string placementId_adnwName)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.Closed);
			}
		}

		//有効期限切れ
		void VAMPDidExpired(string placementId)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.Expired);
			}
		}

		void VAMPLoadStart(string placementId_adnwName)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.LoadStarted);
			}
		}

		void VAMPLoadResult(string placementId_success_adnwName_message)
		{
			lock(ReceiveMsg)
			{
				ReceiveMsg.Enqueue(MovieCallBack.LoadResult);
			}
		}

		void Update()
		{
			lock(ReceiveMsg)
			{
				while( 0 < ReceiveMsg.Count )
				{
					// The lock is held while handlers run, so any event a handler enqueues on this
					// thread is handled in the same loop.
					CallBack[ReceiveMsg.Dequeue()]?.Invoke();
				}
			}
			// IsLoaded still holds last frame's readiness, so an ad that was ready and is no
			// longer ready while nothing is showing (for example after Expired) triggers a reload.
			if(!IsShowing && IsLoaded && !VAMPUnitySDK.isReady())
			{
				VAMPUnitySDK.load();
			}
			IsLoaded = VAMPUnitySDK.isReady();
		}

		/// <summary>
		/// Does nothing when no ad is loaded, and onComplete is then never called.
		/// </summary>
		public void Show(System.Action onComplete = null)
		{
			if(IsLoaded)
			{
				if(onComplete != null)
				{
					System.Action onCompleteWrapper = null;
					// The wrapper unsubscribes itself, so onComplete runs once, on this show's
					// Closed, after the reload and the IsShowing reset.
					onCompleteWrapper = () =>
					{
						CallBack[MovieCallBack.Closed] -= onCompleteWrapper;
						onComplete.Invoke();
					};
					CallBack[MovieCallBack.Closed] += onCompleteWrapper;
					// Kept so a failed show can unsubscribe this wrapper.
					pendingOnComplete = onCompleteWrapper;
				}
				IsShowing = true;
				VAMPUnitySDK.show();
			}
		}
	}
}
