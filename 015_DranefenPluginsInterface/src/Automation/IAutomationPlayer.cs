using System;
using System.IO;
using Dranefen.General; 

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides an interface used to create automation player.
    /// </summary>
    public interface IAutomationPlayer
    {
        /// <summary>
        /// Uses the current node pointer to execute a rule and then move on to the next active rule.
        /// Result of the execution, progression direction, etc. are all determined by the rules itself.
        /// </summary>
        /// <param name="processStartNode">First node to be procesed.</param>
        void Play(IRuleNode processStartNode);

        /// <summary>
        /// Stops the automation from playing.
        /// </summary>
        void Stop();

        /// <summary>
        /// Determines whether infos and warnings should be treated as errors. Usually decided when recording.
        /// </summary>
        bool TreatWarningsAsErrors { get; set; }

        /// <summary>
        /// Determines if the automation is playing
        /// </summary>
        bool Playing { get; }

        /// <summary>
        /// Determines if the automation is about to abort
        /// </summary>
        bool Aborting { get; }

        /// <summary>
        /// Reports an automation event for a rule
        /// </summary>
        /// <param name="rule">Rule reporting the event</param>
        /// <param name="sourcePlugin">Automation plugin rule belongs to</param>
        /// <param name="affectedFile">File the rule is currently procesing or is affected</param>
        /// <param name="eventType">Type of result the player should reflex.</param>
        /// <param name="message">General message of the event</param>
        /// <param name="details">Optional details, more specific infos</param>
        void AddAutomationEvent(IRule rule, AutomationPluginBase sourcePlugin, IReadonlyFilenameBuilder affectedFile, EventTypes eventType, string message, string details);
    }
}
