// The dialogs the app opens (DisplayAlert, DisplayActionSheet, DisplayPromptAsync), which
// Xamarin.Forms hands to the platform through MessagingCenter; they wait for `answer`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    internal sealed class Dialogs
    {
        private readonly List<object> _pending = new List<object>();
        private readonly Action<string> _record;

        public Dialogs(Action<string> record)
        {
            _record = record;
        }

        public bool HasPending => _pending.Count > 0;

        public void Subscribe()
        {
            // Unlike the platform, which shows each dialog on screen, nothing is drawn here: the
            // arguments are queued and only a one-line description is recorded.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Open(args, Describe(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Open(args, Describe(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => Open(args, Describe(args)));
        }

        public void Unsubscribe()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            _pending.Clear();
        }

        /// <summary>The open dialogs, oldest first, as shown under the page.</summary>
        public IEnumerable<string> Lines()
        {
            return _pending.Select(Describe).ToList();
        }

        /// <summary>
        /// Answers the oldest dialog: "ok"/"cancel" or a button's text (an alert); a button's text
        /// (an action sheet); the text to enter or "cancel" (a prompt). Returns what was done.
        /// </summary>
        public string Answer(string answer)
        {
            if (_pending.Count == 0)
            {
                return "no dialog is open";
            }

            object dialog = _pending[0];
            string text = (answer ?? string.Empty).Trim();
            switch (dialog)
            {
                case AlertArguments alert:
                    bool? accepted = null;
                    if (alert.Accept != null && (Is(text, alert.Accept) || Is(text, "ok") || Is(text, "accept") || Is(text, "yes")))
                    {
                        accepted = true;
                    }
                    else if (Is(text, alert.Cancel) || Is(text, "cancel") || Is(text, "no") || (alert.Accept == null && (Is(text, "ok") || Is(text, "accept"))))
                    {
                        accepted = false;
                    }

                    if (accepted == null)
                    {
                        return $"the alert's buttons are: {Buttons(alert.Accept, alert.Cancel)}";
                    }

                    Close(dialog);
                    alert.SetResult(accepted.Value);
                    return $"answered {(accepted.Value ? alert.Accept : alert.Cancel)}";
                case ActionSheetArguments sheet:
                    string chosen = new[] { sheet.Destruction, sheet.Cancel }.Concat(sheet.Buttons ?? Enumerable.Empty<string>())
                        .FirstOrDefault(button => button != null && Is(text, button));
                    if (chosen == null && Is(text, "cancel"))
                    {
                        chosen = sheet.Cancel;
                    }

                    if (chosen == null)
                    {
                        return $"the action sheet's buttons are: {string.Join(", ", sheet.Buttons ?? Enumerable.Empty<string>())}";
                    }

                    Close(dialog);
                    sheet.SetResult(chosen);
                    return $"answered {chosen}";
                case PromptArguments prompt:
                    Close(dialog);
                    string result = Is(text, "cancel") || Is(text, prompt.Cancel) ? null : text;
                    prompt.SetResult(result);
                    return result == null ? "answered cancel" : $"entered {result}";
            }

            return "unknown dialog";
        }

        private void Open(object dialog, string description)
        {
            _pending.Add(dialog);
            _record(description);
        }

        private void Close(object dialog)
        {
            _pending.Remove(dialog);
        }

        /// <summary>Whether the answer names the button (case and accents aside: "si" answers "Sí").</summary>
        private static bool Is(string text, string button)
        {
            return button != null
                && CultureInfo.InvariantCulture.CompareInfo.Compare(text, button.Trim(), CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
        }

        private static string Buttons(params string[] buttons)
        {
            return string.Join("/", buttons.Where(button => button != null));
        }

        private static string Describe(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    return $"ALERT: {alert.Title} / {alert.Message} [{Buttons(alert.Accept, alert.Cancel)}]";
                case ActionSheetArguments sheet:
                    return $"ACTION SHEET: {sheet.Title} [{string.Join("/", new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel }).Where(button => button != null))}]";
                case PromptArguments prompt:
                    return $"PROMPT: {prompt.Title} / {prompt.Message} [{Buttons(prompt.Accept, prompt.Cancel)}]";
                default:
                    return dialog.ToString();
            }
        }
    }
}
