/*
 * An Exception that carries only a message, passed to the base.
 */
using System;

namespace Zenrovik.BusinessObjects
{
    public class ShipException : Exception
    {
        public ShipException(string message) : base(message)
        {
        }
    }
}
