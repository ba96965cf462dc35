using System;
using Dranefen.General;

namespace ZalbeTia
{
    public partial class GraphicTreeView
    {
        /// <summary>
        /// Sets up the timer that runs the scroll effects on the control's thread.
        /// </summary>
        private void TimerInitialization()
        {
            effectTimer.Interval = 15;
            effectTimer.SynchronizingObject = this;
            effectTimer.Elapsed += new System.Timers.ElapsedEventHandler(EffectTimer_Elapsed);
        }

        /// <summary>
        /// Moves each running scroll offset from its start value toward its target, eased over
        /// VScrollTime (vertical) or hScrollTime (horizontal); the timer stops once no effect runs.
        /// </summary>
        private void EffectTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (IsActive(ActiveEffects.VScroll))
                vScrollOffset = EffectStep(vScrollStartValue, vScrollTarget, vScrollStartTime, vScrollTime, ActiveEffects.VScroll);

            if (IsActive(ActiveEffects.HScroll))
                hScrollOffset = EffectStep(hScrollStartValue, hScrollTarget, hScrollStartTime, hScrollTime, ActiveEffects.HScroll);

            if (activeEffects == ActiveEffects.None)
                effectTimer.Stop();

            base.Invalidate();
        }

        private int EffectStep(int start, int target, int startTime, int duration, ActiveEffects effect)
        {
            int elapsed = Environment.TickCount - startTime;
            if (elapsed >= duration || duration <= 0)
            {
                ClearActiveEffects(effect);
                return target;
            }
            float progress = Tween.Ease(Tween.TweenType.EaseOut, (float)elapsed / duration, 3);
            return start + (int)((target - start) * progress);
        }
    }
}
