using Dranefen.General;

namespace ZalbeTia
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Collections;
    using System.Windows.Forms;

    using MessageList = System.Collections.ArrayList;
    /// <summary>
    /// Displays a list of messages, alternating among them over time.
    /// </summary>
    public sealed partial class MultiMessage : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private Label label;
        private MessageList messages = new MessageList();
        private int currMessage = -1;
        private System.Windows.Forms.Timer timer;
        private bool enableNavigation = true;


        /// <summary>
        /// Initalizes a new instance of MultiMessage class with specified messages
        /// </summary>
        /// <param name="messages">The collection of messages to be displayed</param>
        public MultiMessage(string[] messages) : this()
        {
            foreach(string s in messages)
                this.messages.Add(s);
        }

        /// <summary>
        /// Initializes a new instance of the MultiMessage class.
        /// </summary>
        public MultiMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }



        /// <summary>
        /// Gets or sets the interval of displaying the messages.
        /// </summary>
        public int Interval
        {
            get
            {
                return timer.Interval;
            }
            set
            {
                timer.Interval = value;
            }
        }



        /// <summary>
        /// Gets or sets text alignment of the messages
        /// </summary>
        public ContentAlignment TextAlign
        {
            get
            {
                return label.TextAlign;
            }
            set
            {
                label.TextAlign = value;
            }
        }

        /// <summary>
        /// Enables or disables navigation between messages
        /// </summary>
        public bool EnableNavigation
        {
            get
            {
                return enableNavigation;
            }
            set
            {
                enableNavigation = value;
                label.Cursor = (!enableNavigation ? Cursors.Default : Cursors.Hand);
            }
        }


        /// <summary>
        /// Adds a message to the collection
        /// </summary>
        /// <param name="message">The message to be added to the collection</param>
        public void AddMessage(string message)
        {
            this.messages.Add(message);

            if (!timer.Enabled)
                timer.Enabled = true;

            if (messages.Count == 1)
                ForceShow();
        }

        /// <summary>
        /// Removes a message from the collection
        /// </summary>
        /// <param name="message">The message to be removed</param>
        public void RemoveMessage(string message)
        {
            if (messages.Contains(message))
            {
                messages.Remove(message);
                if (messages.Count == 0)
                    this.timer.Enabled = false;
            }
        }

        /// <summary>
        /// Removes a message from the collection
        /// </summary>
        /// <param name="index">The index of the message to be removed</param>
        public void RemoveMessage(int index)
        {
            if (index >= 0 && index < messages.Count)
            {
                messages.RemoveAt(index);
                if (messages.Count == 0)
                    this.timer.Enabled = false;
            }
        }



        /// <summary>
        /// Clears the messages collection
        /// </summary>
        public void Clear()
        {
            messages.Clear();
            this.currMessage = 0;
            timer.Enabled = false;
            this.label.Text = string.Empty;
        }



        /// <summary>
        /// Forces immediate display of the current message in the collection.
        /// </summary>
        public void ForceShow()
        {
            timer.Stop();
            SetupLabel();
            timer.Start();
        }



        private void OnTimerTick(object sender, System.EventArgs e)
        {
            ChangeMessage(MessageSteps.Next);
            SetupLabel();
        }

        private void SetupLabel()
        {
            this.currMessage = System.Math.Max(System.Math.Min(this.currMessage, this.messages.Count - 1), 0);
            if (this.messages.Count == 0)
            {
                this.label.Text = string.Empty;
                this.timer.Enabled = false;
                return;
            }
            this.label.Text = (string) this.messages[this.currMessage];
        }

        private void ChangeMessage(MessageSteps step)
        {
            switch (step)
            {
                case MessageSteps.Next:
                    this.currMessage++;
                    if (this.currMessage == this.messages.Count)
                        this.currMessage = 0;
                    break;
                case MessageSteps.Previous:
                    this.currMessage--;
                    if (this.currMessage < 0)
                        this.currMessage = this.messages.Count - 1;
                    break;
                default:
                    return;
            }
        }

        private void OnLabelMouseDown(object sender, MouseEventArgs e)
        {
            if (this.messages == null || this.messages.Count == 0)
                return;
            if (!enableNavigation)
                return;
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
                return;

            timer.Stop();
            switch (e.Button)
            {
                case MouseButtons.Left:
                    ChangeMessage(MessageSteps.Next);
                    break;
                case MouseButtons.Right:
                    ChangeMessage(MessageSteps.Previous);
                    break;
            }
            SetupLabel();
            timer.Start();
        }

        private void OnLabelMouseWheel(object sender, MouseEventArgs e)
        {
            if (this.messages == null || this.messages.Count == 0)
                return;
            if (!enableNavigation)
                return;
            if (e.Delta == 0)
                return;

            timer.Stop();
            if (e.Delta < 0)
                ChangeMessage(MessageSteps.Previous);
            else
                ChangeMessage(MessageSteps.Next);
            SetupLabel();
            timer.Start();
        }

    }
}
