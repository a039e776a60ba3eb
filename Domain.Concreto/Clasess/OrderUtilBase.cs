/*
 * Base for order-flow coordinators that report to the UI only by raising events. Subscribers
 * attach to the events, and the public Show methods raise them. Each method does nothing when no
 * handler is attached. The three message methods also drop calls whose message is null or empty.
 * Subclasses must supply going back to step one and a name for each OrderStepEnum step.
 */
using Common.Base.Enum.Order;
using System;

namespace Domain.Concreto.Clasess
{
    public abstract class OrderUtilBase
    {
        public delegate void ShowValidationMessageHandler(string message, string icon = "");
        public event ShowValidationMessageHandler OnShowValidationMessage;

        public delegate void ShowValidationMessageWaitingHandler(int icon, string message,string title);
        public event ShowValidationMessageWaitingHandler OnShowValidationMessageWaiting;

        public delegate void ShowMessageGeneralHandler(string message, Action action, int icon, string title);
        public event ShowMessageGeneralHandler OnShowMessageGeneral;

        public delegate void ShowStepOneHandler();
        public event ShowStepOneHandler OnShowStepOneHandler;

        public delegate void ShowStepTwoHandler();
        public event ShowStepTwoHandler OnShowStepTwoHandler;

        public delegate void ShowStepThreeHandler();
        public event ShowStepThreeHandler OnShowStepThreeHandler;

        public delegate void ShowBackStepTwoHandler();
        public event ShowBackStepTwoHandler OnShowBackStepTwoHandler;

        public delegate void ShowBackStepThreeHandler();
        public event ShowBackStepThreeHandler OnShowBackStepThreeHandler;


        public void ShowValidationMessageWaiting(int icon, string message, string title)
        {
            if(!string.IsNullOrEmpty(message))
            {
                OnShowValidationMessageWaiting?.Invoke(icon, message, title);
            }
        }

        public void ShowValidationMessage(string message, string icon = "")
        {
            if(!string.IsNullOrEmpty(message))
            {
                OnShowValidationMessage?.Invoke(message, icon);
            }
        }

        /// <summary>
        /// The defaults are icon 0 and an empty title. The action is passed to the handlers
        /// unchanged.
        /// </summary>
        public void ShowMessageGeneral(string message, Action action,int icon = 0, string title = "")
        {
            if (!string.IsNullOrEmpty(message))
            {
                OnShowMessageGeneral?.Invoke(message, action, icon, title);
            }
        }


        public void ShowStepOne()
        {
            OnShowStepOneHandler?.Invoke();
        }

        public void ShowStepTwo()
        {
            OnShowStepTwoHandler?.Invoke();
        }

        public void ShowStepThree()
        {
            OnShowStepThreeHandler?.Invoke();
        }

        public void ShowBackStepTwo()
        {
            OnShowBackStepTwoHandler?.Invoke();
        }

        public void ShowBackStepThree()
        {
            OnShowBackStepThreeHandler?.Invoke();
        }

        /// <summary>
        /// Unlike the other step moves, going back to step one has no event here, so each subclass
        /// defines it.
        /// </summary>
        public abstract void ShowBackStepOne();

        /// <summary>
        /// Returns the activity name that the subclass assigns to the given step.
        /// </summary>
        public abstract string GetActivityName(OrderStepEnum step);
    }
}
