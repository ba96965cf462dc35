using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace Dranefen.PluginsInterface
{
    public class SynchronizedSettingsControl : UserControl
    {
        private EventHandler settingChanged;
        private EventHandler settingChanging;

        private System.Threading.Timer eventTimer;
        private bool suspendEvents;

        private int timerLength = 250;

        public event EventHandler SettingChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { settingChanged = (EventHandler)Delegate.Combine(settingChanged, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { settingChanged = (EventHandler)Delegate.Remove(settingChanged, value); }
        }

        public event EventHandler SettingChanging
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { settingChanging = (EventHandler)Delegate.Combine(settingChanging, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { settingChanging = (EventHandler)Delegate.Remove(settingChanging, value); }
        }

        private void OnSettingChanged(object sender, EventArgs e)
        {
            if (settingChanged != null)
            {
                settingChanged(sender, e);
            }
        }

        private void OnSettingChanging(object sender, EventArgs e)
        {
            if (settingChanging != null)
            {
                settingChanging(sender, e);
            }
        }

        public void InitiateSettingChangedEvent()
        {
            if (eventTimer != null)
            {
                eventTimer.Dispose();
            }

            if ( suspendEvents ) 
                return;

            OnSettingChanging(this,EventArgs.Empty);

            eventTimer = new System.Threading.Timer(new TimerCallback(eventTimerEnd),null,timerLength,-1);
        }

        public void SuspendEvents()
        {
            suspendEvents = true;
        }

        /// <summary>
        /// Resumes events
        /// </summary>
        public void ResumeEvents()
        {
            ResumeEvents(false);
        }
        /// <summary>
        /// Resumes events and raises a settings changed event.
        /// </summary>
        /// <param name="raiseChangedEvent"></param>
        public void ResumeEvents(bool raiseChangedEvent)
        {
            suspendEvents = false;
            if ( raiseChangedEvent )
                InitiateSettingChangedEvent();
        }

        public void ResetEventCalls()
        {
            if (eventTimer != null)
            {
                eventTimer.Dispose();
            }
            eventTimer = null;
        }

        private void eventTimerEnd(object state)
        {
            EventArgs args = EventArgs.Empty;

            // The timer ends on a pool thread; the handlers run on the control's thread.
            Dranefen.General.InvokeManager.Generic.InvokeMethod(this, delegate(object[] arguments)
            {
                OnSettingChanged(this,args);
            });

            eventTimer = null;
        }

        /// <summary>
        /// Event delay in ms that determines the time of inactive after a settingchanged event has been triggered, 
        /// before it will be raised again. Default is 250ms.
        /// </summary>
        public int SettingsEventDelay
        {
            get { return timerLength; }
            set { timerLength = value; }
        }

        /// <summary>
        /// Resets the settings to their default.
        /// </summary>
        public virtual void ResetSettings()
        {
        }
        /// <summary>
        /// If true, this instance supports resetting the settings by calling the <see cref="ResetSettings()"/> method.
        /// </summary>
        public virtual bool CanResetSettings
        {
            get { return false; }
        }

        public bool SettingIsChanging
        {
            get { return (eventTimer != null); }
        }

        /// <summary>
        /// Loads the used settings of a dialog.
        /// </summary>
        /// <param name="state"></param>
        public virtual void LoadState(DialogState state)
        {

        }
        /// <summary>
        /// Saves the used settings of a dialog to a <see cref="DialogState"/> object.
        /// </summary>
        /// <returns></returns>
        public virtual DialogState SaveState()
        {
            return null;
        }

        public virtual bool IsSettingsNeutral
        {
            get { return false; }
        }

    }
}
