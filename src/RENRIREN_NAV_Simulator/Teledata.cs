/*
 * Two data holders: Teledata keeps the three integers given to its constructor, and
 * CustomEventArgs carries a message string for an event.
 */
using System;

namespace RENRIREN_NAV_Simulator
{
    public class Teledata
    {
        public int saeule;
        public int fach;
        public int ebene;

        public Teledata(int s, int f, int e)
        {
            saeule = s;
            fach = f;
            ebene = e;
        }
    }


    public class CustomEventArgs : EventArgs
    {
        private string message;

        public CustomEventArgs(string s)
        {
            message = s;
        }

        /// <summary>
        /// Handlers holding the args can replace the message.
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
