// Stand-in for the Facebook SDK's answer to a call (FBResult): the text of the answer, or an error.
namespace Facebook
{
	public class FBResult
	{
		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
	}
}
