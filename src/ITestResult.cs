/// <summary>
/// A read-only view of one test's outcome: its state, message, names, timing and stack trace.
/// </summary>
public interface ITestResult
{
	UnityTest.TestResultState ResultState { get; }
	string Message { get; }
	bool Executed { get; }
	string Name { get; }
	string FullName { get; }
	bool IsSuccess { get; }
	double Duration { get; }
	string StackTrace { get; }
}
