/*
 * Holds a single integer, MaxCount, which the constructor sets and the property can read or
 * replace later.
 */
using C_UsLibPublic;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    public class MessageProgress
    {
        private int _maxCount;

        public MessageProgress(int maxCount)
        {
            _maxCount = maxCount;
        }

        public int MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }
    }
}
