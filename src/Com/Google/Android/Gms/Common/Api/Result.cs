/*
 * Result exposes a Status; ResultCallback<R> receives one, with R limited to Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}

	public interface ResultCallback<R> where R : Result
	{
		void onResult(R arg0);
	}
}
