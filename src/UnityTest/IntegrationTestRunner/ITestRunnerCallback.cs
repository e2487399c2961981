/*
 * Callbacks that an integration test run reports through: run start with the platform and tests,
 * each test's start and finish, run end, and interruption with the tests not run.
 */
using System.Collections.Generic;

namespace UnityTest.IntegrationTestRunner
{
	public interface ITestRunnerCallback
	{
		void RunStarted(string platform, List<TestResult> testsToRun);
		void RunFinished(List<TestResult> testResults);
		void TestStarted(TestResult test);
		void TestFinished(TestResult test);
		void TestRunInterrupted(List<TestResult> testsNotRun);
	}
}
