/*
 * Event data for a message box request, with an id, texts, button labels, a hint and an item list.
 * Each constructor fills a different subset of these fields. DialogResult, Result and the
 * callbacks are plain public fields that the parties set after construction.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class MessageBoxEventArgs : EventArgs
    {
        public int Id;
        public String Title = String.Empty;
        public String Message = String.Empty;
        public String B0 = String.Empty;
        public String B1 = String.Empty;
        public String Hint = String.Empty;
        public bool bool1;
        public bool bool2;
        public bool bool3;
        public int intVal1;
        public int intVal2;
        /// <summary>
        /// Starts empty. The first constructor replaces it with the caller's own list reference,
        /// while the id-and-items constructors append copies of the entries to this fresh list.
        /// </summary>
        public List<string> Items = new List<String>();
        public ChoiceAlertID functionID;
        public object data;

        /// <summary>
        /// No constructor sets DialogResult or Result.
        /// </summary>
        public DialogResult DialogResult;
        public object Result;
        
        /// <summary>
        /// The Plus variant also passes a string. The id constructors set ReturnCallback to null,
        /// which is already its default, so a callback must be assigned after construction.
        /// </summary>
        public Action<DialogResult, object> ReturnCallback;
        public Action<DialogResult, object, string> ReturnCallbackPlus;

        public Action<int, ChoiceAlertID, object> Handler;

        /// <summary>
        /// Message box ids sent by the receiver drivers.
        /// </summary>
        public static class Type
        {
            public const int Ext1005 = 1005;
        }

        public MessageBoxEventArgs(string title, string message, List<String> buttontexts, ChoiceAlertID functionID, object data)
        {
            Title = title;
            // A null buttontexts makes Items null rather than empty.
            Items = buttontexts;
            Message = message;
            this.functionID = functionID;
            this.data = data;
        }

        public MessageBoxEventArgs(string title, string message, object data)
        {
            Title = title;
            Message = message;
            this.data = data;
        }

        public MessageBoxEventArgs(Int32 id, String title, String message)
        {
            Id = id;
            Title = title;
            ReturnCallback = null;
            Message = message;
        }

        public MessageBoxEventArgs(Int32 id, String title, String hint, String message)
        {
            Id = id;
            Title = title;
            ReturnCallback = null;
            Message = message;
            Hint = hint;
        }


        /// <summary>
        /// The two button labels come before title and message in the argument order.
        /// </summary>
        public MessageBoxEventArgs(Int32 id, String b0, String b1, String title, String message)
        {
            Id = id;
            Title = title;
            ReturnCallback = null;
            Message = message;
            B0 = b0;
            B1 = b1;
        }

        public MessageBoxEventArgs(Int32 id, List<String> items, String title)
        {
            Id = id;
            Title = title;
            // A null items list throws NullReferenceException here.
            foreach (String item in items)
                Items.Add(item);
            ReturnCallback = null;
        }

        public MessageBoxEventArgs(Int32 id, List<String> items, String title, String message)
        {
            Id = id;
            Title = title;
            Message = message;
            foreach (String item in items)
                Items.Add(item);
            ReturnCallback = null;
        }
    }
}
