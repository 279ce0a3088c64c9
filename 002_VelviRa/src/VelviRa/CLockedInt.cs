/*
 * Wraps an int boxed in the inherited m_obj field and reads or writes it under a lock on that box
 * through nData. Operators read each operand separately through nData and return plain ints.
 * Increment and decrement return new instances instead of changing the existing one.
 */
using System;

namespace VelviRa
{
    class CLockedInt : CLockedObj
    {
        public CLockedInt(int nData)
        {
            m_obj = nData;
        }

        public CLockedInt()
        {
            m_obj = 0;
        }


        static public CLockedInt operator ++(CLockedInt nData1)
        {
            // In the default unchecked context, adding 1 to int.MaxValue wraps to int.MinValue.
            return new CLockedInt(nData1.nData + 1);
        }

        static public CLockedInt operator --(CLockedInt nData1)
        {
            return new CLockedInt(nData1.nData - 1);
        }

        static public int operator +(CLockedInt nData1, CLockedInt nData2)
        {
            return nData1.nData + nData2.nData;
        }

        static public int operator -(CLockedInt nData1, CLockedInt nData2)
        {
            return nData1.nData - nData2.nData;
        }

        static public int operator *(CLockedInt nData1, CLockedInt nData2)
        {
            return nData1.nData * nData2.nData;
        }

        static public int operator /(CLockedInt nData1, CLockedInt nData2)
        {
            // Integer division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3; a zero
            // divisor throws DivideByZeroException.
            return nData1.nData / nData2.nData;
        }

        static public int operator %(CLockedInt nData1, CLockedInt nData2)
        {
            // The remainder takes the dividend's sign: -7 % 2 gives -1.
            return nData1.nData % nData2.nData;
        }

        static public bool operator ==(CLockedInt nData1, CLockedInt nData2)
        {
            if (nData1.nData != nData2.nData) return false;
            return true;
        }

        static public bool operator !=(CLockedInt nData1, CLockedInt nData2)
        {
            if (nData1.nData == nData2.nData) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
                // Only a boxed int of equal value matches; another CLockedInt passed as object
                // does not.
                return m_obj.Equals(obj);
        }

        public bool Equals(CLockedInt obj)
        {
            if (nData != obj.nData) return false;
            return true;
        }

        public bool Equals(int nDataIn)
        {
            if (nData != nDataIn) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // The hash comes from the stored int, so wrappers holding equal values hash alike.
            return (m_obj.GetHashCode());
        }

        //PROPERTIES
        public int nData
        {
            get
            {
                int retVal = 0;
                lock (m_obj)
                {
                    retVal = (int)m_obj;
                }
                return retVal;
            }
            set
            {
                lock (m_obj)
                {
                    m_obj = value;
                }
            }
        }
    }
}
