/*
 * Defines an OLE registration exception and a nested metaclass object that builds instances of it.
 * The exception's static constructor forces the ComObj unit's type initializer to run before the
 * exception is first used. The metaclass keeps its single instance in a static field, records the
 * exception's type handle, and links to the parent exception's metaclass so that ancestry can be
 * followed up the chain.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.ComObj")]
    public class EOleRegistrationError : EOleError
    {
        static EOleRegistrationError()
        {
            // Runs the ComObj unit's static initializer, so its setup is done before any instance
            // exists.
            RuntimeHelpers.RunClassConstructor(typeof(Units.ComObj).TypeHandle);
        }
        
        public EOleRegistrationError() : base()
        {
        }
        
        public EOleRegistrationError(string message) : base(message)
        {
        }
        
        public EOleRegistrationError(string message, System.Exception innerException) : base(message, innerException)
        {
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public new class __ClassType : EOleError.__ClassType
        {
            public new static Borland.Vcl.EOleRegistrationError.__ClassType EOleRegistrationErrorClassType;
            public __ClassType() : base()
            {
                this.FInstanceTypeHandle = typeof(EOleRegistrationError).TypeHandle;
                // Points at the parent's metaclass singleton, which forms one link of the
                // class-ancestry chain.
                this.FClassParent = EOleError.__ClassType.EOleErrorClassType;
            }

      static __ClassType()
      {
         // The singleton is assigned first, and only then is the exception's initializer
         // triggered.
         EOleRegistrationErrorClassType = new Borland.Vcl.EOleRegistrationError.__ClassType();
         RuntimeHelpers.RunClassConstructor(typeof(EOleRegistrationError).TypeHandle);
      }

            /// <summary>
            /// Each Create overload matches an exception constructor, so a caller holding only the
            /// metaclass can build an instance with the same arguments.
            /// </summary>
            public new virtual object Create()
            {
                return new EOleRegistrationError();
            }
            
            public new virtual object Create(string message)
            {
                return new EOleRegistrationError(message);
            }
            
            public new virtual object Create(string message, System.Exception innerException)
            {
                return new EOleRegistrationError(message, innerException);
            }
        }
    }
}
