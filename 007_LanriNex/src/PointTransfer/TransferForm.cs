/*
 * Runs a point-card transfer to another account. The constructor builds a card from the product
 * name and shows its name and balance. The button handler checks the inputs in a fixed order,
 * stopping at the first failure with a bubble tip on the field at fault. It then fills a transfer
 * request, asks for confirmation, sends it and waits for the reply. On the expected reply it hides
 * the input area and starts a one-second countdown whose end closes the form.
 */
using CoreSYS;
using CoreUI;
using GalvaLia.SkyZmq;
using SkyNet;
using System;
using System.Windows.Forms;

namespace PointTransfer
{
    internal partial class TransferForm : CenForm
    {
        /// <summary>
        /// Source card: its software name and card name both come from the product name, and its
        /// balance caps the transfer amount.
        /// </summary>
        private zmq付费 pointCard;
        /// <summary>
        /// Holds the most recent request built by the click handler; it is replaced on each
        /// confirmed attempt.
        /// </summary>
        public zmq转账验证 transfer;
        /// <summary>
        /// Set to true by the countdown just before it closes the form.
        /// </summary>
        public bool CloseRequested;
        private System.Windows.Forms.Timer closeTimer;

        /// <summary>
        /// 点卡转账：从本软件的点卡转点数给朋友的账号（余额未知时为 0）
        /// </summary>
        public TransferForm()
        {
            InitializeComponent();
            string name = SystemInfo.SystemProbe.ProductInfo.name;
            pointCard = new zmq付费 { 软件名称 = name, 点卡名称 = name };
            // Shows the card's name together with its balance.
            cardNameLabel.Text = string.Format("{0}（余额 {1}）", pointCard.点卡名称, pointCard.余额);
        }

        private void TransferButton_Click(object sender, EventArgs e)
        {
            string tip = null;
            string lengthTip = null;
            string friendPhone = friendPhoneTextBox.Text;
            string friendName = friendNameTextBox.Text;
            if (friendPhone.Trim() == "")
            {
                RalvoDor.UiHelper.qpk气泡框(friendPhoneTextBox, Resources2.StringTable.GetString2(44750));
                return;
            }
            if (!Validators.sj手机号(friendPhone, out tip))
            {
                RalvoDor.UiHelper.qpk气泡框(friendPhoneTextBox, tip);
                return;
            }
            if (friendName.Trim() == "")
            {
                RalvoDor.UiHelper.qpk气泡框(friendNameTextBox, Resources2.StringTable.GetString2(44768));
                return;
            }
            if (!Validators.xm姓名(friendName, out tip))
            {
                RalvoDor.UiHelper.qpk气泡框(friendNameTextBox, tip);
                return;
            }
            // The fetched identity's phone number is used to refuse a transfer to the user's own
            // account.
            SkyNet.zmq身份 identity = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
            identity.其他信息 = string.Format(Resources2.StringTable.GetString2(44786), friendPhone, friendName);
            if (identity.手机号 == friendPhone)
            {
                RalvoDor.UiHelper.qpk气泡框(friendPhoneTextBox, Resources2.StringTable.GetString2(44804));
                return;
            }
            int amount = 0;
            if (!int.TryParse(amountTextBox.Text, out amount))
            {
                RalvoDor.UiHelper.qpk气泡框(amountTextBox, Resources2.StringTable.GetString2(45122));
                return;
            }
            if (amount <= 0)
            {
                RalvoDor.UiHelper.qpk气泡框(amountTextBox, Resources2.StringTable.GetString2(45140));
                return;
            }
            // The balance is stored as a string and parsed as double here, so an amount equal to
            // the balance is allowed.
            if (amount > double.Parse(pointCard.余额))
            {
                RalvoDor.UiHelper.qpk气泡框(amountTextBox, string.Format(Resources2.StringTable.GetString2(45186), pointCard.余额, pointCard.点卡名称));
                return;
            }
            if (!Validators.gc过长(remarkTextBox.Text, out lengthTip))
            {
                RalvoDor.UiHelper.qpk气泡框(remarkTextBox, lengthTip);
                return;
            }
            if (passwordTextBox.Text == "")
            {
                RalvoDor.UiHelper.qpk气泡框(passwordTextBox, Resources2.StringTable.GetString2(45238));
                return;
            }
            string softwareName = pointCard.软件名称;
            string cardName = pointCard.点卡名称;
            string friendAccount = friendPhoneTextBox.Text;
            string friendRealName = friendNameTextBox.Text;
            // Cannot throw, because the same text already passed TryParse above.
            int points = int.Parse(amountTextBox.Text);
            string phone = ClientHost.login.手机号;
            string password = passwordTextBox.Text;
            transfer = new zmq转账验证();
            transfer.serbsm = ClientHost.login.服务码;
            transfer.手机号 = phone;
            transfer.登陆密码 = password;
            transfer.软件名称 = softwareName;
            transfer.点卡名称 = cardName;
            transfer.朋友账号 = friendAccount;
            transfer.朋友姓名 = friendRealName;
            transfer.转账点数 = points;
            transfer.附言 = remarkTextBox.Text;
            // Nothing is sent if the user cancels the confirmation.
            if (!CoreSYS.OSEnvironment.ShowBox_确定取消(string.Format(Resources2.StringTable.GetString2(45288), transfer.转账点数, transfer.点卡名称, transfer.朋友姓名, transfer.朋友账号), Resources2.StringTable.GetString2(3214)))
            {
                return;
            }
            // The button is disabled while the request is pending, so it cannot start a second
            // transfer.
            transferButton.Text = Resources2.StringTable.GetString2(42490);
            transferButton.Enabled = false;
            MsgDat response = null;
            // The callback only stores the reply; the loop below does the waiting.
            ClientHost.msg.SendObject(transfer, RequestType._转zmq点卡验证, (senDat) =>
            {
                response = senDat;
            });
            // Pumps UI events until the callback sets response, so the form keeps painting during
            // the wait.
            while (response == null)
            {
                OsHelper.DoEvents(0);
            }
            transferButton.Enabled = true;
            transferButton.Text = Resources2.StringTable.GetString2(4946);
            string result = response.dat;
            // Any reply other than the expected resource string is treated as an error message and
            // shown on the button.
            if (result != Resources2.StringTable.GetString2(18092))
            {
                RalvoDor.UiHelper.qpk气泡框(transferButton, result);
                return;
            }
            ShowSuccess();
        }

        private void StartCloseTimer()
        {
            // Ticks once per second; each call makes a new timer.
            this.closeTimer = new System.Windows.Forms.Timer();
            this.closeTimer.Interval = 1000;
            this.closeTimer.Tick += new System.EventHandler(this.CloseTimer_Tick);
            this.closeTimer.Enabled = true;
        }

        private void ShowSuccess()
        {
            inputPanel.Visible = false;
            passwordPanel.Visible = false;
            transferButton.Visible = false;
            // Resets the countdown to its starting text, which must parse as an integer for the
            // tick handler.
            countdownLabel.Text = Resources2.StringTable.GetString2(17732);
            StartCloseTimer();
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Counts down by parsing the label itself, so a label reading 5 shows 4 after one
            // tick.
            this.countdownLabel.Text = (int.Parse(this.countdownLabel.Text) - 1).ToString();
            if (this.countdownLabel.Text == Resources2.StringTable.GetString2(9912))
            {
                // The timer is stopped first, so no further tick parses the label after the form
                // closes.
                this.closeTimer.Enabled = false;
                this.CloseRequested = true;
                base.Close();
            }
        }
    }
}
