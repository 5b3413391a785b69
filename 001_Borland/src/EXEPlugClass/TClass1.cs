/*
 * Provides a COM-visible plug-in class whose work is done in RunTimeExecute. That method fills its
 * two ref outputs, then reports progress through a native callback at 0, 50 and 100 percent,
 * pausing one second between reports. The TPersistent and object members hold no logic of their
 * own and pass each call to TPersistentHelper or TObjectHelper. A nested metaclass keeps a
 * singleton that can create instances. The static constructors chain so that the EXEPlugClass unit
 * is initialized before the class is used.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using uSharedNET;

namespace EXEPlugClass
{
    [Guid("0DF824AB-4F99-4E5F-917D-848179A3C3B3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TUnitName("EXEPlugClass")]
    public class TClass1 : MarshalByRefObject, TPersistent
    {
        
        public TClass1() : base()
        {
            Borland.Vcl.TPersistentHelper.Create(this);
        }
        
        public int RunTimeExecute(uint Window, [In] string Variables, [In] string State, int PlugProgressIndicator, ref int Return, ref string NewVariables)
        {
            // Return is set to 13 and the method returns 0 whatever the inputs are; the Window and
            // State arguments are not read.
            Return = 13;
            // For example, Variables "a=1" gives NewVariables "BLA BLA + a=1".
            NewVariables = "BLA BLA + " + Variables;
            // The integer argument is taken as the address of a native function and wrapped as a
            // TPlugProgressIndicator delegate, so each call below runs code supplied by the
            // caller.
            TPlugProgressIndicator pI = Marshal.GetDelegateForFunctionPointer<TPlugProgressIndicator>((IntPtr)PlugProgressIndicator);
            pI(0, "Initialize");
            // Blocks the calling thread for about one second, so the whole call takes roughly two
            // seconds.
            SysUtils.Sleep(1000);
            pI(50, "Half");
            SysUtils.Sleep(1000);
            pI(100, "Finalize");
            return 0;
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }
        
        /// <summary>
        /// The explicit interface members forward to the protected virtual methods, so an override
        /// in a subclass is also what callers see through TPersistent.
        /// </summary>
        void TPersistent.AssignTo(MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }
        
        void TPersistent.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }
        
        MarshalByRefObject TPersistent.GetOwner()
        {
            return GetOwner();
        }


        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        
        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// Class-level methods receive the metaclass instance as Self instead of an object
        /// instance, and they delegate to TObjectHelper.
        /// </summary>
        [TMethod(4)]
        public static string ClassName(__ClassType_TClass1 Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(4)]
        public static bool ClassNameIs(__ClassType_TClass1 Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(4)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(__ClassType_TClass1 Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(4)]
        public static Type ClassInfo(__ClassType_TClass1 Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(4)]
        public static bool InheritsFrom(__ClassType_TClass1 Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(4)]
        public static MemberInfo MethodAddress(__ClassType_TClass1 Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(4)]
        public static string MethodName(__ClassType_TClass1 Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Makes sure the EXEPlugClass unit's static initializer has run before TClass1 is first
        /// used.
        /// </summary>
        static TClass1()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Units.EXEPlugClass).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class __ClassType_TClass1 : TClass
        {
            public static TClass1.__ClassType_TClass1 EXEPlugClass_TClass1_ClassType;
            public __ClassType_TClass1() : base()
            {
                this.FInstanceTypeHandle = typeof(TClass1).TypeHandle;
            }

          static __ClassType_TClass1()
          {
             // The metaclass singleton is created before TClass1's own initializer is triggered,
             // which in turn initializes the unit.
             EXEPlugClass_TClass1_ClassType = new TClass1.__ClassType_TClass1();
             RuntimeHelpers.RunClassConstructor(typeof(TClass1).TypeHandle);
          }

            /// <summary>
            /// Lets a caller that holds only the metaclass construct a new TClass1 through the
            /// parameterless constructor.
            /// </summary>
            public new virtual object Create()
            {
                return new TClass1();
            }
        }

    }
}
