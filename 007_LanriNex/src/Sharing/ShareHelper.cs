/*
 * Builds links from ClientHost.msg.url plus query parameters and opens them with
 * OSEnvironment.OpenUrl.
 */
using System.Web;
using CoreUI;
using CoreSYS;
using System.Text;

namespace Sharing
{
	class ShareHelper
	{
		static public void OpenLoginLink(string name)
		{
			// Only name is UTF-8 URL-encoded; the 手机号 value and kcgy are appended as they are.
			OSEnvironment.OpenUrl(GalvaLia.SkyZmq.ClientHost.msg.url + "&xm=" + HttpUtility.UrlEncode(name, Encoding.UTF8) + "&kcgy=abc" + "&sj=" + GalvaLia.SkyZmq.ClientHost.login.手机号);
		}
		static public void OpenShareLink(string name, string 课时费, string 董事长费)
		{
			// Only name and 董事长费 are encoded; 课时费 and 手机号 are inserted verbatim.
			LaunchUrl(GalvaLia.SkyZmq.ClientHost.msg.url + string.Format("&xm={0}" + "&kcgy={1}" + "&kcgy1={2}" + "&sj={3}" + "&chanel=uy8jfgh&fun=ht", HttpUtility.UrlEncode(name, Encoding.UTF8), 课时费, HttpUtility.UrlEncode(董事长费, Encoding.UTF8), GalvaLia.SkyZmq.ClientHost.login.手机号));
		}
		static void LaunchUrl(string url)
		{
			OSEnvironment.OpenUrl(url);
		}
	}
}
