using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalvaLia.SkyZmq;
using SkyNet;

namespace LanriNex.MainUI.MainUI.Buy
{
    /// <summary>
    /// 购买页：显示应用的商用订阅状态（向会员服务查询商用信息），购买在会员服务上办理
    /// </summary>
    public class BuyView : UserControl
    {
        /// <summary>
        /// 要购买的应用名称
        /// </summary>
        public string appName = "";
        private readonly Label stateLabel;

        public BuyView()
        {
            stateLabel = new Label { Dock = DockStyle.Fill, Name = "stateLabel", TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            Controls.Add(stateLabel);
        }

        /// <summary>
        /// 当前登录用户的身份（服务码、手机号），其他信息为 其他信息
        /// </summary>
        public static zmq身份 Getzmq身份(string 其他信息)
        {
            return new zmq身份 { 服务码 = ClientHost.login.服务码, 手机号 = ClientHost.login.手机号, 其他信息 = 其他信息 };
        }

        /// <summary>
        /// 查询 appName 的商用订阅，回复到达后显示；没有订阅时显示已失效
        /// </summary>
        public void UpdateDat()
        {
            stateLabel.Text = appName + "：正在查询商用订阅...";
            ClientHost.msg.SendObject("", RequestType.查询商用信息, delegate (MsgDat a)
            {
                List<zmq商用> list = null;
                try { list = CoreNet.JsonOp.ToObj<List<zmq商用>>(a.dat); }
                catch (System.Exception) { }
                string text = list == null ? a.dat : list.Where(x => x.软件名称 == appName).Select(x => x.商用描述).FirstOrDefault() ?? "商用订阅时间：已失效";
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(delegate { stateLabel.Text = appName + "：" + text; }));
                else
                    stateLabel.Text = appName + "：" + text;
            });
        }
    }
}
