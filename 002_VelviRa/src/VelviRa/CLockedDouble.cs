/*
 * Wraps a double boxed in the inherited m_obj field and reads or writes it under a lock on that
 * box through dblData. Every operator and Equals overload reads values through dblData, so each
 * operand is read under its own lock. A combined expression such as a + b is therefore two
 * separate reads, not one atomic step. Increment and decrement build new instances and leave the
 * existing one unchanged.
 */
using System;

namespace VelviRa
{
    class CLockedDouble : CLockedObj
    {
        public CLockedDouble(double dblData)
        {
            m_obj = dblData;
        }

        public CLockedDouble()
        {
            m_obj = 0.0;
        }


        static public CLockedDouble operator ++(CLockedDouble dblData1)
        {
            // Applying ++ rebinds the variable to this new object, so other references to the old
            // instance still see the old value.
            return new CLockedDouble(dblData1.dblData + 1d);
        }

        static public CLockedDouble operator --(CLockedDouble dblData1)
        {
            return new CLockedDouble(dblData1.dblData - 1d);
        }

        static public double operator +(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            // The result is a plain double, not a wrapper: 1.5 + 2.0 gives 3.5.
            return dblData1.dblData + dblData2.dblData;
        }

        static public double operator -(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            return dblData1.dblData - dblData2.dblData;
        }

        static public double operator *(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            return dblData1.dblData * dblData2.dblData;
        }

        static public double operator /(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            // Double division throws no exception: 1.0 / 0.0 gives positive infinity and 0.0 / 0.0
            // gives NaN.
            return dblData1.dblData / dblData2.dblData;
        }

        static public double operator %(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            return dblData1.dblData % dblData2.dblData;
        }

        static public bool operator ==(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            // NaN never equals itself, so two wrappers holding NaN compare unequal here and !=
            // reports true; a null operand throws when dblData is read.
            if (dblData1.dblData != dblData2.dblData) return false;
            return true;
        }

        static public bool operator !=(CLockedDouble dblData1, CLockedDouble dblData2)
        {
            if (dblData1.dblData == dblData2.dblData) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            // Compares the boxed double with obj directly, so a boxed double of equal value
            // matches, but another CLockedDouble passed as object does not.
            return m_obj.Equals(obj);
        }

        public bool Equals(CLockedDouble obj)
        {
            if (dblData != obj.dblData) return false;
            return true;
        }

        public bool Equals(double dblDataIn)
        {
            if (dblData != dblDataIn) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return (m_obj.GetHashCode());
        }

        //PROPERTIES
        public double dblData
        {
            get
            {
                double retVal = 0;
                lock (m_obj)
                {
                    // The unboxing cast runs inside the lock, so only the stored value escapes it.
                    retVal = (double)m_obj;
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
