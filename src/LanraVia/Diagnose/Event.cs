/*
 * Records one diagnostic entry: where it came from, its text, its type and the local time it was
 * created. It offers a long text form with all four parts and a short form with the message only.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Diagnose
{
    public class Event
    {
        private string _message;

        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _message;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _message = value;
        }

        private string _source;

        public string Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _source;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _source = value;
        }

        private EventType _eventType;

        public EventType EventType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _eventType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _eventType = value;
        }

        private DateTime _dateTime;

        public DateTime DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _dateTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dateTime = value;
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Event(string source, string message, EventType eventtype)
        {
            Source = source;
            Message = message;
            EventType = eventtype;
            // DateTime.Now is local time taken at construction, so the stamp marks when the event
            // was created, not when it is later shown or written.
            DateTime = DateTime.Now;
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToStringFull()
        {
            // The prefix is the stored DateTime, so an older event shows when it happened.
            return $"{HelperX.DateToString(DateTime)} {Source} {EventType}  {Message}";
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToStringShort()
        {
            // Only the message text; source, type and time are left out.
            return Message;
        }
    }
}
