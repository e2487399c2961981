namespace UnityTest
{
	/// <summary>
	/// One test's outcome, as ITestRunnerCallback hands it on; it succeeded only in state Success.
	/// </summary>
	public class TestResult : ITestResult
	{
		public TestResultState ResultState { get; set; }
		public string Message { get; set; }
		public bool Executed { get; set; }
		public string Name { get; set; }
		public string FullName { get; set; }
		public bool IsSuccess { get { return ResultState == TestResultState.Success; } }
		public double Duration { get; set; }
		public string StackTrace { get; set; }
	}
}
