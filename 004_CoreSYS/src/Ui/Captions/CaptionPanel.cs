using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPalette;
using GraphicsKit;
using Ui.Styles;

namespace Ui.Captions
{
    internal partial class CaptionPanel : Panel
    {
        private int headerHeight;
        private DrawStyle renderMode;
        private PanelState state;
        public ColorSwatch TextTone;
        public FontDescriptor TextFont;
        private string captionText;
        public ColorSwatch HeaderTone;
        public ColorSwatch BodyTone;
        public ColorSwatch BorderTone;
        private Control content;
        private bool skipChildren;
        private bool renderChildren;
        private bool contentPlaced;

        /// <summary>
        /// Gibt die Größe der Heading zurück.
        /// Gets the heading's size.
        /// </summary>
        public int HeaderHeight()
        {
            return this.headerHeight;
        }

        /// <summary>
        /// Setzt die Größe der Heading.
        /// Sets the heading's size.
        /// </summary>
        public void SetHeaderHeight(int value)
        {
            this.headerHeight = value;
        }

        /// <summary>
        /// Gibt den Zeichenstil des Kopftextes zurück.
        /// Gets the heading text's draw style.
        /// </summary>
        public DrawStyle RenderMode()
        {
            return this.renderMode;
        }

        /// <summary>
        /// Setzt den Zeichenstil des Kopftextes.
        /// Sets the heading text's draw style.
        /// </summary>
        public void SetRenderMode(DrawStyle value)
        {
            this.renderMode = value;
        }

        /// <summary>
        /// Gibt die Lage der Heading zurück.
        /// Gets the heading's position.
        /// </summary>
        public PanelState State()
        {
            return this.state;
        }

        /// <summary>
        /// Setzt die Lage der Heading.
        /// Sets the heading's position.
        /// </summary>
        public void SetState(PanelState value)
        {
            this.state = value;
        }

        /// <summary>
        /// Gibt die Textfarbe des Kopfes zurück.
        /// Gets the heading text colour.
        /// </summary>
        public Color TextColor()
        {
            return this.TextTone.Color();
        }

        /// <summary>
        /// Setzt die Textfarbe des Kopfes.
        /// Sets the heading text colour.
        /// </summary>
        public void SetTextColor(Color value)
        {
            this.TextTone = new ColorSwatch(value);
        }

        /// <summary>
        /// Gibt den Text des Kopfes zurück.
        /// Gets the heading text.
        /// </summary>
        public string CaptionText()
        {
            return this.captionText;
        }

        /// <summary>
        /// Setzt den Text des Kopfes.
        /// Sets the heading text.
        /// </summary>
        public void SetCaptionText(string value)
        {
            this.captionText = value;
        }

        /// <summary>
        /// Gibt die Hintergrundfarbe des Kopfes zurück.
        /// Gets the heading background colour.
        /// </summary>
        public Color HeaderColor()
        {
            return this.HeaderTone.Color();
        }

        /// <summary>
        /// Setzt die Hintergrundfarbe des Kopfes.
        /// Sets the heading background colour.
        /// </summary>
        public void SetHeaderColor(Color value)
        {
            this.HeaderTone = new ColorSwatch(value);
        }

        /// <summary>
        /// Gibt die Hintergrundfarbe des Inhalts zurück.
        /// Gets the content background colour.
        /// </summary>
        public Color BodyColor()
        {
            return this.BodyTone.Color();
        }

        /// <summary>
        /// Setzt die Hintergrundfarbe des Inhalts.
        /// Sets the content background colour.
        /// </summary>
        public void SetBodyColor(Color value)
        {
            this.BodyTone = new ColorSwatch(value);
        }

        /// <summary>
        /// Gibt die Rahmenfarbe zurück.
        /// Gets the border colour.
        /// </summary>
        public Color BorderColor()
        {
            return this.BorderTone.Color();
        }

        /// <summary>
        /// Setzt die Rahmenfarbe.
        /// Sets the border colour.
        /// </summary>
        public void SetBorderColor(Color value)
        {
            this.BorderTone = new ColorSwatch(value);
        }

        /// <summary>
        /// Gibt das Inhalts-Steuerelement zurück.
        /// Gets the content control.
        /// </summary>
        public Control Content()
        {
            return this.content;
        }

        /// <summary>
        /// Setzt das Inhalts-Steuerelement.
        /// Sets the content control.
        /// </summary>
        public void SetContent(Control value)
        {
            this.content = value;
        }

        /// <summary>
        /// Setzt ein Steuerelement an den rechten Rand der Heading.
        /// Positions a control at the heading's right edge.
        /// </summary>
        public void ArrangeChild(Control control)
        {
            this.SuspendLayout();
            // The control is placed at the right edge with a 1x1 size, so it takes no visible
            // space until resized; the Top and Right anchor keeps it at that edge when the panel
            // resizes.
            control.Location = new Point(this.Width, 0);
            control.Size = new Size(1, 1);
            control.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fügt dem Inhalt ein Steuerelement hinzu.
        /// Adds a control to the content.
        /// </summary>
        public void PlaceControl(Control control, CaptionPanel.IArrangeCallback callback = null)
        {
            // A null control, such as an unset content, is ignored and layout is left untouched.
            if (control == null)
                return;
            this.SuspendLayout();
            // With the heading on top, a nested CaptionPanel starts one pixel above the header's
            // bottom edge and spans the full width, so its own border overlaps this panel's border
            // instead of doubling it; other controls sit inside the one-pixel border. Example:
            // Width 200, Height 100, HeaderHeight 24 gives a plain control at (1, 25) sized 198 by
            // 74.
            if (this.State() == PanelState.HeadingOnTop)
            {
                if (control is CaptionPanel)
                {
                    control.Location = new Point(0, this.HeaderHeight() - 1);
                    control.Size = new Size(this.Width, this.Height - this.HeaderHeight() + 1);
                }
                else
                {
                    control.Location = new Point(1, this.HeaderHeight() + 1);
                    control.Size = new Size(this.Width - 2, this.Height - this.HeaderHeight() - 2);
                }
            }
            else if (control is CaptionPanel)
            {
                control.Location = new Point(this.HeaderHeight() - 1, 0);
                control.Size = new Size(this.Width - this.HeaderHeight() + 1, this.Height);
            }
            else
            {
                // A plain control starts at x = HeaderHeight with no inset, while y and height
                // keep the one-pixel inset at top and bottom.
                control.Location = new Point(this.HeaderHeight(), 1);
                control.Size = new Size(this.Width - this.HeaderHeight() - 1, this.Height - 2);
            }
            // The callback runs after the default bounds are set and before anchoring and adding,
            // so it can override location or size.
            if (callback != null)
                callback(control);
            // Anchoring on all four sides keeps the control stretched with the panel after the
            // first placement.
            control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Adding only when absent lets PlaceControl run again for a control already in this
            // panel without a duplicate entry.
            if (!this.Controls.Contains(control))
                this.Controls.Add(control);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Zeichnet das Panel neu.
        /// Repaints the panel.
        /// </summary>
        private void HandleRefresh(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Fragt ab, ob die Kindelemente ihre eigene Hintergrundfarbe behalten sollen.
        /// Gets a boolean indicating whether child controls keep their own background colour.
        /// </summary>
        public bool SkipChildren()
        {
            return this.skipChildren;
        }

        /// <summary>
        /// Legt fest, ob die Kindelemente ihre eigene Hintergrundfarbe behalten sollen.
        /// Sets a boolean indicating whether child controls keep their own background colour.
        /// </summary>
        public void SetSkipChildren(bool value)
        {
            this.skipChildren = value;
        }

        /// <summary>
        /// Fragt ab, ob die Kindelemente beim ersten Zeichnen eingefärbt werden sollen.
        /// Gets a boolean indicating whether child controls are tinted on the first paint.
        /// </summary>
        public bool RenderChildren()
        {
            return this.renderChildren;
        }

        /// <summary>
        /// Legt fest, ob die Kindelemente beim ersten Zeichnen eingefärbt werden sollen.
        /// Sets a boolean indicating whether child controls are tinted on the first paint.
        /// </summary>
        public void SetRenderChildren(bool value)
        {
            this.renderChildren = value;
        }

        /// <summary>
        /// Zeichnet das Panel.
        /// Paints the object.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Content is placed and children are tinted only on the first paint, because by then
            // the panel has its real size; contentPlaced keeps later paints from moving or
            // recolouring children.
            if (!this.contentPlaced)
            {
                this.PlaceControl(this.Content(), null);
                if (this.RenderChildren())
                {
                    foreach (Control child in this.Controls)
                    {
                        // Children whose Tag text matches this resource string keep their own
                        // background.
                        if (child.Tag != null && child.Tag.ToString() == Resources2.StringTable.GetString(3144))
                            continue;
                        // When SkipChildren is set, every child keeps its own background even
                        // though RenderChildren is on.
                        if (this.SkipChildren())
                            continue;
                        child.BackColor = this.BodyTone.Color();
                    }
                }
                this.contentPlaced = true;
            }
            if (this.State() == PanelState.HeadingOnTop)
            {
                // The header fill covers rows 0 to HeaderHeight - 1 and the body fill the rest, so
                // together they cover the whole client area.
                Rectangle headerArea = new Rectangle(0, 0, this.Width, this.HeaderHeight());
                Rectangle bodyArea = new Rectangle(0, this.HeaderHeight(), this.Width, this.Height - this.HeaderHeight());
                e.Graphics.FillRectangle(this.HeaderTone.Brush(), headerArea);
                e.Graphics.FillRectangle(this.BodyTone.Brush(), bodyArea);
                // DrawRectangle draws one pixel past the width and height it is given, so width
                // and height are reduced by one to keep the right and bottom lines visible.
                // Example: Width 200 gives a border with its right line at x = 199.
                Rectangle headerFrame = new Rectangle(0, 0, this.Width - 1, this.HeaderHeight());
                Rectangle bodyFrame = new Rectangle(0, this.HeaderHeight(), this.Width - 1, this.Height - this.HeaderHeight() - 1);
                e.Graphics.DrawRectangle(this.BorderTone.EnsurePen(), headerFrame);
                e.Graphics.DrawRectangle(this.BorderTone.EnsurePen(), bodyFrame);
                // The text area moves down two pixels so the caption is not drawn against the top
                // border line.
                headerArea.Offset(0, 2);
                ShapeRenderer.DrawTextLines(this.CaptionText(), this.TextFont, this.TextTone, headerArea, e.Graphics, this.RenderMode(), DrawStyle.Center, 0, StringFormatFlags.NoWrap);
            }
            else
            {
                Rectangle header = new Rectangle(0, 0, this.HeaderHeight(), this.Height);
                Rectangle body = new Rectangle(this.HeaderHeight(), 0, this.Width - this.HeaderHeight(), this.Height);
                e.Graphics.FillRectangle(this.HeaderTone.Brush(), header);
                e.Graphics.FillRectangle(this.BodyTone.Brush(), body);
                Rectangle headerBorder = new Rectangle(0, 0, this.HeaderHeight(), this.Height - 1);
                Rectangle bodyBorder = new Rectangle(this.HeaderHeight(), 0, this.Width - this.HeaderHeight() - 1, this.Height - 1);
                e.Graphics.DrawRectangle(this.BorderTone.EnsurePen(), headerBorder);
                e.Graphics.DrawRectangle(this.BorderTone.EnsurePen(), bodyBorder);
                header.Offset(0, 2);
                // The left-side heading draws its caption vertically in a header strip that is
                // HeaderHeight pixels wide.
                ShapeRenderer.DrawTextLines(this.CaptionText(), this.TextFont, this.TextTone, header, e.Graphics, this.RenderMode(), DrawStyle.Center, 0, StringFormatFlags.DirectionVertical);
            }
            // The base paint runs last so that Paint handlers can draw on top of the caption and
            // the borders.
            base.OnPaint(e);
        }

        /// <summary>
        /// 放置内容时的回调，可改动控件位置与大小
        /// </summary>
        public delegate void IArrangeCallback(Control control);

        public CaptionPanel()
        {
            this.headerHeight = 24;
            this.renderMode = DrawStyle.Center;
            this.TextTone = new ColorSwatch(0, 0, 0);
            this.TextFont = ShapeRenderer.DefaultFont;
            this.captionText = "";
            this.HeaderTone = new ColorSwatch(240, 240, 240);
            this.BodyTone = new ColorSwatch(255, 255, 255);
            this.BorderTone = new ColorSwatch(180, 180, 180);
            this.renderChildren = true;
            this.Resize += this.HandleRefresh;
        }
    }
}
