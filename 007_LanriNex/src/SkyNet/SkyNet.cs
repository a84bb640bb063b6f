using System;
using System.Windows.Forms;
using CoreSYS;

// 会员服务的通讯数据：客户端（SkyClient）发给服务器的消息和各请求的内容，
// 每个请求的内容在发送前用 验证() 检查，返回空串为通过，否则为提示文本。
namespace SkyNet
{
    public enum RequestType
    {
        @new, reply_message, Register, 验证手机, CheckPickApplication, 修改密码, 客户修改,
        Transfer, _转zmq点卡验证, 查询商用信息
    }

    /// <summary>
    /// 通讯数据：一条请求或回复
    /// </summary>
    public class MsgDat
    {
        public string guid = "";
        public string userGuid = "";
        public string 手机号 = "";
        public RequestType type;
        public string dat = "";

        public MsgDat() { }
        public MsgDat(string guid, string userGuid, RequestType type, string dat)
        {
            this.guid = guid; this.userGuid = userGuid; this.type = type; this.dat = dat;
        }
        public MsgDat(string guid, string 服务码, string 手机号, RequestType type, string dat) : this(guid, 服务码, type, dat)
        {
            this.手机号 = 手机号;
        }
        public string ToText() { return CoreNet.JsonOp.ToText(this); }

        /// <summary>
        /// 文本不是通讯数据时返回 null
        /// </summary>
        public static MsgDat Create(string text)
        {
            try { return CoreNet.JsonOp.ToObj<MsgDat>(text); }
            catch (Exception) { return null; }
        }
    }

    public static class TextSender
    {
        public const string OK = "ok";
        public const string 被踢下线提示文本 = "您的账号已在其他地方登录，请重新登录";
        public delegate void zmqSenFunction();

        /// <summary>
        /// 发送期间按钮不可用，防止重复提交
        /// </summary>
        public static void SenWait(Control but, zmqSenFunction fun)
        {
            but.Enabled = false;
            try { fun(); }
            finally { but.Enabled = true; }
        }
    }

    public class zmq身份
    {
        public string 服务码 = "";
        public string 手机号 = "";
        public string 其他信息 = "";
    }

    public class zmq登录信息 : zmq身份
    {
        public bool 是否登录成功;
        public string 客户码 = "";
        public string 姓名 = "";
        public DateTime 生日 = DateTime.Now;
        public string 单位名称 = "";
        public string 职务 = "";
        public string 介绍 = "";

        public string 验证_修改()
        {
            string e;
            if (!Validators.xm姓名(姓名, out e) || !Validators.gs公司(单位名称, out e) || !Validators.zw职务(职务, out e) || !Validators.js介绍(介绍, out e))
                return e;
            return "";
        }
    }

    public class zmq手机登录
    {
        public string 手机号 = "";
        public string pasmd5 = "";
        public string 验证()
        {
            string e;
            if (!Validators.sj手机号(手机号, out e) || !Validators.mm密码MD5(pasmd5, out e)) return e;
            return "";
        }
    }

    public class zmq安全验证
    {
        public string 手机号 = "";
        public string 验证()
        {
            string e;
            return Validators.sj手机号(手机号, out e) ? "" : e;
        }
    }

    public class zmq手机验证 : zmq安全验证
    {
        public string 引荐人 = "";
    }

    public class zmq手机注册 : zmq手机验证
    {
        public string 密码 = "";
        public string 验证码 = "";
        public string 姓名 = "";
        public string 单位名称 = "";
        public string 职务 = "";

        public new string 验证()
        {
            string e;
            if (!Validators.sj手机号(手机号, out e) || !Validators.yz验证码(验证码, out e) || !Validators.mm密码(密码, out e)
                || !Validators.xm姓名(姓名, out e) || !Validators.gs公司(单位名称, out e) || !Validators.zw职务(职务, out e))
                return e;
            return "";
        }
        public string 验证_找回密码()
        {
            string e;
            if (!Validators.sj手机号(手机号, out e) || !Validators.yz验证码(验证码, out e) || !Validators.mm密码(密码, out e)) return e;
            return "";
        }
    }

    /// <summary>
    /// 软件的点卡
    /// </summary>
    public class zmq付费
    {
        public string 软件名称 = "";
        public string 点卡名称 = "";
        public string 余额 = "0";
    }

    public class zmq转账验证
    {
        public string serbsm = "";
        public string 手机号 = "";
        public string 登陆密码 = "";
        public string 软件名称 = "";
        public string 点卡名称 = "";
        public string 朋友账号 = "";
        public string 朋友姓名 = "";
        public int 转账点数;
        public string 附言 = "";
    }

    /// <summary>
    /// 软件的商用订阅
    /// </summary>
    public class zmq商用
    {
        public string 软件名称 = "";
        public string 商用描述 = "";
    }
}
