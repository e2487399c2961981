/// <summary>
/// Two grading options: None at zero and Grade at one.
/// </summary>
public enum Grading
{
	None = 0,
	Grade = 1,
}
