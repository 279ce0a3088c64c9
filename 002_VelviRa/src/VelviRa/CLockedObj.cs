namespace VelviRa
{
    /// <summary>
    /// Base of the lock-protected values: holds the boxed value that is also the lock object.
    /// </summary>
    abstract class CLockedObj
    {
        protected object m_obj;
    }
}
