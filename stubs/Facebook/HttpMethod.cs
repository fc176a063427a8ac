// Stand-in for the Facebook SDK's graph request method (HttpMethod), as FacebookAPI passes it.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}
