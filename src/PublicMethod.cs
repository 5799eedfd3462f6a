using System.Text;

public static class PublicMethod
{
	/// <summary>
	/// Joins the arguments' ToString into one string; null arguments add nothing.
	/// </summary>
	public static string StringBuild(params object[] args)
	{
		StringBuilder sb = new StringBuilder();
		foreach (object arg in args)
		{
			sb.Append(arg);
		}
		return sb.ToString();
	}
}
