// Stand-in for Unity Gaming Services' analytics API, written for this project: the failure of a
// consent check, which this stand-in never raises.
using System;

namespace Unity.Services.Analytics
{
    public class ConsentCheckException : Exception
    {
        public string Reason { get; }
    }
}
