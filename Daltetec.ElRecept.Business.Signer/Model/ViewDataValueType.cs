using System;

namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// ViewDataValue contains a field with typed store for value.
    /// Type of stored value is decided with ValueType property of this enum.
    /// </summary>
    public enum ViewDataValueType
    {
        /// <summary>
        /// Store value is string
        /// </summary>
        Text = 0,
        /// <summary>
        /// Store value is number
        /// </summary>
        Number = 1,
        /// <summary>
        /// Store value is date
        /// </summary>
        Date = 2,
        /// <summary>
        /// Store value is date + time
        /// </summary>
        DateTime = 3,
    }
}
