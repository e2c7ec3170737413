#:project ../src/Game.csproj
using Builds.Event.Script;
using Talvera.Ad.ADG.Movie;
using UnityEngine;

var manager = new GameObject().AddComponent<ADGMovieManager>();
while(!manager.IsLoaded)
{
	MonoBehaviour.RunFrame(0.02f);
}
ADGMovieManager.Instance.Show(() => Console.WriteLine("Reward granted"));
while(manager.IsShowing)
{
	MonoBehaviour.RunFrame(0.02f);
}
Console.WriteLine($"IsShowing: {manager.IsShowing}, IsLoaded: {manager.IsLoaded}");
var character = new GameObject().AddComponent<DynamicCharacter>();
character.UpdateName(args[0]);
Console.WriteLine($"Name: {character.NameText}");
