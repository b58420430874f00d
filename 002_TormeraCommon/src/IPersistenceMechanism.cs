/*
 * Turns an object into a persisted string and reads that string back into an object.
 */
using System;



namespace Tormera.Common
{
    public interface IPersistenceMechanism
    {
        #region Methods

        object Read(string persistedObject);

        string Write(Object itemToPersist);

        #endregion //Methods
    }
}
