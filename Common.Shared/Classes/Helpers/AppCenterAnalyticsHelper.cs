/*
 * Builds analytics event names from resource templates keyed by event type and hands them, with or
 * without a property dictionary, to BuildRegisterEvent. Both RegisterEvent overloads share one
 * path: BuildEventName picks the template and fills it, then BuildRegisterEvent takes the finished
 * name. SaveUserInfo keeps the user's email and nit in static properties, so the values are shared
 * process-wide and a later call overwrites them.
 */
namespace Common.Shared.Classes.Helpers
{
    using Resources;
    using System.Collections.Generic;
    public class AppCenterAnalyticsHelper
    {
        #region Properties
        private static string EmailUser { get; set; }
        private static string NitUser { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Overwrites both static values on each call; null arguments are stored as given.
        /// </summary>
        public static void SaveUserInfo(string email, string nit)
        {
            EmailUser = email;
            NitUser = nit;
        }

        public static void RegisterEvent(TypeEvent typeEvent, string eventName)
        {
            var nameEvent = BuildEventName(typeEvent, eventName);
            BuildRegisterEvent(nameEvent);
        }

        public static void RegisterEvent(TypeEvent typeEvent, string eventName, Dictionary<string, string> properties)
        {
            var nameEvent = BuildEventName(typeEvent, eventName);
            BuildRegisterEvent(nameEvent, properties);
        }

        /// <summary>
        /// Looks up the resource string whose key is the enum member's name. The eight screen,
        /// click, selection, entry, exception and visualization types fill that template's
        /// placeholder with eventName; for example, ClickButton with "Save" formats the
        /// "ClickButton" resource with "Save". ExitApplication and ReturnApplication return the
        /// template unchanged. Page, Login, Behavior, ORDER, Trace, Action and Event fall to the
        /// default and yield an empty string. A missing resource key gives null, which makes
        /// string.Format throw.
        /// </summary>
        private static string BuildEventName(TypeEvent typeEvent, string eventName)
        {
            var registerEvent = AppCenterLogMessage.ResourceManager.GetString(typeEvent.ToString());
            switch (typeEvent)
            {
                case TypeEvent.LoginScreen:
                case TypeEvent.EnteredScreen:
                case TypeEvent.ClickButton:
                case TypeEvent.Selected:
                case TypeEvent.SelectedContinue:
                case TypeEvent.DataEntry:
                case TypeEvent.Exception:
                case TypeEvent.Visualization:
                    return string.Format(registerEvent, eventName);
                case TypeEvent.ExitApplication:
                case TypeEvent.ReturnApplication:
                    return registerEvent;
                default:
                    return string.Empty;
            }
        }
        private static void BuildRegisterEvent(string eventName, Dictionary<string, string> additionalInformation = null)
        {
            if (additionalInformation != null)
            {
            }
            else
            {
            }
        }

      
        #endregion
    }
    public enum TypeEvent
    {
        LoginScreen,
        EnteredScreen,
        ClickButton,
        Selected,
        SelectedContinue,
        DataEntry,
        ExitApplication,
        ReturnApplication,
        Exception,
        Visualization,
        Page,
        Login,
        Behavior,
        ORDER,
        Trace,
        Action,
        Event
    }
}
