/// <summary>
/// One object with ExecutionTest.
/// </summary>
public static class ExecutionTestScene
{
	public static void Build()
	{
		Make.Add<ExecutionTest>("ExecutionTest");
	}
}
