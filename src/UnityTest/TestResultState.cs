/*
 * Eight possible states of a test result, from Inconclusive at zero to Cancelled at seven.
 */
namespace UnityTest
{
	public enum TestResultState
	{
		Inconclusive = 0,
		NotRunnable = 1,
		Skipped = 2,
		Ignored = 3,
		Success = 4,
		Failure = 5,
		Error = 6,
		Cancelled = 7,
	}
}
