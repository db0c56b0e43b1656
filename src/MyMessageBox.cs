/*
 * Shows a custom modal message window in place of the standard WPF message box and turns the text
 * the window reports back into a MessageBoxResult. Each Show overload builds a MessageBoxWindow,
 * copies the message, title, buttons and icon into it, blocks on ShowDialog until it closes, then
 * maps its ReturnValue through switchMsg. The STR_ fields are plain text values that these methods
 * do not use.
 */
using System.Windows;

namespace SalonDB
{
    public static class MyMessageBox
    {
           public static string STR_QUESTION = "QUESTION";
        public static string STR_INFORMATION = "INFORMATION";
        public static string STR_CONFIRM = "CONFIRM";
        public static string STR_ERROR = "ERROR";
        public static string STR_WARNING = "WARNING";
        public static string STR_TEXTRECEIPT = "TEXTRECEIPT";  // to send text receipt
        public static string STR_OPTIONS = "DEFAULT";

        // convert something to the MessageBoxResult..
        public static MessageBoxResult switchMsg(string inputMsg)
        {
            // new MessageBoxResult() is the default value, MessageBoxResult.None, so any text not
            // listed below, null included, yields None.
            MessageBoxResult mbt = new MessageBoxResult();

            // Matching is exact and case-sensitive, so "yes" or "OK " falls through to None.
            switch (inputMsg)
            {
                case "OK":
                    mbt = MessageBoxResult.OK;
                    break;
                case "Yes":
                    mbt = MessageBoxResult.Yes;
                    break;
                case "No":
                    mbt = MessageBoxResult.No;
                    break;
                case "Cancel":
                    mbt = MessageBoxResult.Cancel;
                    break;
                // to send text receipt.
                case "Text":
                    // "Text" also yields None, so from the result alone a caller cannot tell it
                    // apart from an unmatched or null ReturnValue.
                    mbt = MessageBoxResult.None;
                    break;
            }
            return mbt;
        }


        // MessageBox.Show Function clone.. with customer MessageBox.
        public static MessageBoxResult Show(string message, string title, MessageBoxButton msgButton, MessageBoxImage msgImage)
        {
            MessageBoxWindow oMsgWindow = new MessageBoxWindow();
            oMsgWindow.message = message;
            oMsgWindow.title = title;
            oMsgWindow.msgButton = msgButton;
            oMsgWindow.msgImage = msgImage;

            // ShowDialog blocks until the window closes, so ReturnValue is read only after the
            // user has answered.
            oMsgWindow.ShowDialog();

            MessageBoxResult mbt = switchMsg(oMsgWindow.ReturnValue);

            return mbt;
                
        }

        public static MessageBoxResult Show(string message, string title, MessageBoxButton msgButton, MessageBoxImage msgImage, string cellPhoneNo)
        {
            MessageBoxWindow oMsgWindow = new MessageBoxWindow();
            oMsgWindow.message = message;
            oMsgWindow.title = title;
            oMsgWindow.msgButton = msgButton;
            oMsgWindow.msgImage = msgImage;

            oMsgWindow.ShowDialog();

            MessageBoxResult mbt = switchMsg(oMsgWindow.ReturnValue);

            return mbt;
        }
        /// <summary>
        /// Uses an OK button, no icon and an empty title; the result is OK only when the window
        /// reports exactly "OK", and None otherwise.
        /// </summary>
        public static MessageBoxResult Show(string message)
        {
            MessageBoxWindow oMsgWindow = new MessageBoxWindow();
            oMsgWindow.message = message;
            oMsgWindow.title = string.Empty;
            oMsgWindow.msgButton = MessageBoxButton.OK;
            oMsgWindow.msgImage = MessageBoxImage.None;

            oMsgWindow.ShowDialog();

            MessageBoxResult mbt = switchMsg(oMsgWindow.ReturnValue);

            return mbt;
        }
    }
}
