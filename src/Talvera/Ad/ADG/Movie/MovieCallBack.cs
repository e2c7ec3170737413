namespace Talvera.Ad.ADG.Movie
{
	public enum MovieCallBack
	{
		Received,
		FailedToLoad,
		FailedToShow,
		Failed,
		Completed,
		Closed,
		Expired,
		LoadStarted,
		LoadResult,
	}
}
