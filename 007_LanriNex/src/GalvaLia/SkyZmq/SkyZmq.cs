/*
 * Sets up a client that sends JSON requests through a relay worker tied to a hidden form and
 * passes each reply to a callback. ClientHost.init creates the hidden form and the shared
 * SkyClient. The login state in ClientHost's static fields decides which identity later requests
 * carry. Login sends a new-type request and, on a successful reply, stores the login data before
 * giving the caller OK. Kicked-offline replies go to LoginErrorFunction instead of the caller's
 * callback.
 */
using CoreSYS;
using HiddenFormHost;
using SkyNet;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalvaLia.SkyZmq
{
    public static class ClientHost
    {
        public static string loginJson = null;
        public static SkyNet.zmq登录信息 login = new SkyNet.zmq登录信息();
        public static string 客户端 = null;
        public static SkyClient msg = null;
        public static void init() {
            // Showing the form creates its window handle, and Visible is set false again so it
            // stays hidden while serving as the relay's owner control.
            HiddenHostForm ff = new HiddenHostForm();
            ff.Visible = false;
            ff.Show();
            ff.Visible = false;

            msg = new SkyClient(ff);
        }
    }
    public partial class SkyClient
    {
        private MessageRelay.RelayWorker relay;
        private Control invokeControl;
        private string clientId;
        public SkyClient(Control owner)
        {
            invokeControl = owner;
            // A random id per instance identifies the sender until a login succeeds.
            clientId = Guid.NewGuid().ToString();
            pendingRequests = new List<PendingRequests.PendingRequest>();
            relay = new MessageRelay.RelayWorker(true, owner);
        }
        public string url {
            get {
                return (string)relay.GetBaseUrl();
            }
        }
        public DelegateLoginError LoginErrorFunction;
        public DelegateLoginError LoginOKFunction;
        public void Login(SkyNet.zmq手机登录 dat, receiveFun fun) {
            SendObject(dat, SkyNet.RequestType.@new, t =>
            {
                // 登录成功的回复是会员的登录信息：记为当前登录，登录页收到的是 ok
                SkyNet.zmq登录信息 info = CoreNet.JsonOp.ToObj<SkyNet.zmq登录信息>(t.dat);
                // A reply that fails to parse or reports a failed login leaves ClientHost
                // unchanged and reaches fun as received.
                if (info != null && info.是否登录成功)
                {
                    ClientHost.loginJson = t.dat;
                    ClientHost.login = info;
                    // The caller gets OK in place of the full login JSON, which is already kept in
                    // ClientHost.loginJson.
                    t.dat = TextSender.OK;
                    if (LoginOKFunction != null)
                        LoginOKFunction();
                }
                fun(t);
            });
        }
        public void SendObject(object obj, RequestType type, receiveFun fun) {
            string json = CoreNet.JsonOp.ToText(obj);
            Guid id = Guid.NewGuid();
            SkyNet.MsgDat dat = new SkyNet.MsgDat(id.ToString(), clientId, type, json);
            // New-type requests always carry clientId. Other types sent after a successful login
            // are rebuilt with the service code and phone number, under a fresh guid.
            if (type != SkyNet.RequestType.@new)
            {
                if (ClientHost.login != null)
                {
                    if (ClientHost.login.是否登录成功)
                    {
                        id = Guid.NewGuid();
                        dat = new SkyNet.MsgDat(id.ToString(),
                            ClientHost.login.服务码, ClientHost.login.手机号, type, json);
                    }
                }
            }
            Send(dat, t =>
            {
                // For the kicked-offline text, fun is never called.
                if (t.dat == TextSender.被踢下线提示文本)
                {
                    if (LoginErrorFunction != null)
                        LoginErrorFunction();
                    return;
                }
                fun(t);
            });
        }
        /// <summary>
        /// Behaves like the object overload, but takes JSON that is already serialized.
        /// </summary>
        public void SendObject(string json, SkyNet.RequestType type, receiveFun fun) {
            Guid guid = Guid.NewGuid();
            SkyNet.MsgDat 通讯数据 = new SkyNet.MsgDat(guid.ToString(), clientId, type, json);
            if (type != SkyNet.RequestType.@new)
            {
                if (ClientHost.login != null)
                {
                    if (ClientHost.login.是否登录成功)
                    {
                        guid = Guid.NewGuid();
                        通讯数据 = new SkyNet.MsgDat(guid.ToString(), ClientHost.login.服务码, ClientHost.login.手机号, type, json);
                    }
                }
            }
            Send(通讯数据, t =>
            {
                if (t.dat == TextSender.被踢下线提示文本)
                {
                    if (LoginErrorFunction != null)
                        LoginErrorFunction();
                    return;
                }
                fun(t);
            });
        }
        private List<PendingRequests.PendingRequest> pendingRequests;
        public void Send(SkyNet.MsgDat dat, receiveFun fun) {
            relay.Enqueue(dat.ToText(),
                t =>
                {
                    // A null or empty reply is replaced by a resource string before parsing.
                    if (t == null)
                        t = "";
                    if (t == "")
                        t = Resources2.StringTable.GetString2(65508);
                    SkyNet.MsgDat reply = SkyNet.MsgDat.Create(t);
                    // Text that does not parse as MsgDat is wrapped with the request's guid, user
                    // and type, so the callback still gets the raw text in dat.
                    if (reply == null)
                        reply = new SkyNet.MsgDat(dat.guid, dat.userGuid, dat.type, t);
                    // A reply_message with a non-empty userGuid is stored with its guid and
                    // callback, and fun is not called here.
                    if (reply.type == SkyNet.RequestType.reply_message && reply.userGuid != "")
                    {
                        PendingRequests.PendingRequest 发送代理 = new PendingRequests.PendingRequest
                        {
                            messageId = reply.guid,
                            callback = fun
                        };
                        pendingRequests.Add(发送代理);
                        return;
                    }
                    fun(reply);
                });
        }
        public delegate void receiveFun(SkyNet.MsgDat t);
        public delegate void DelegateLoginError();
    }
}
namespace GalvaLia.SkyZmq.PendingRequests
{
    /// <summary>
    /// Pairs a reply's message id with the callback waiting for it.
    /// </summary>
    internal class PendingRequest
    {
        public string messageId;
        public GalvaLia.SkyZmq.SkyClient.receiveFun callback;
    }
}
