// Stand-in for Borland's .NET runtime (namespace Borland.Delphi): the attributes, class references
// and TObject helpers that the plug-ins call.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Borland.Delphi
{
    public class TUnitNameAttribute : Attribute
    {
        public readonly string UnitName;
        public TUnitNameAttribute(string UnitName) { this.UnitName = UnitName; }
    }

    public class TAliasTypeAttribute : Attribute
    {
        public readonly Type AliasType;
        public TAliasTypeAttribute(Type AliasType) { this.AliasType = AliasType; }
    }

    public class TMethodAttribute : Attribute
    {
        public readonly uint Kind;
        public TMethodAttribute(uint Kind) { this.Kind = Kind; }
    }

    public class TIdentifierAttribute : Attribute
    {
        public readonly string Identifier;
        public TIdentifierAttribute(string Identifier) { this.Identifier = Identifier; }
    }

    /// <summary>
    /// Class reference: names the class it stands for and, where set, its parent's class reference.
    /// </summary>
    public class TClass
    {
        protected internal RuntimeTypeHandle FInstanceTypeHandle;
        protected internal TClass FClassParent;
    }

    public static class TObjectHelper
    {
        public static void Free(object Self)
        {
            (Self as IDisposable)?.Dispose();
        }

        /// <summary>
        /// The static instance held by the class's nested class reference; a class without one
        /// gets a plain reference to it.
        /// </summary>
        static TClass ClassOf(Type AType)
        {
            if (AType == null)
                return null;
            foreach (var nested in AType.GetNestedTypes().Where(t => t.IsSubclassOf(typeof(TClass))))
            {
                RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
                var field = nested.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).FirstOrDefault(f => f.FieldType == nested);
                if (field != null)
                    return (TClass)field.GetValue(null);
            }
            return new TClass { FInstanceTypeHandle = AType.TypeHandle };
        }

        public static TClass ClassType(object Self)
        {
            return ClassOf(Self.GetType());
        }

        public static string ClassName(TClass Self)
        {
            return ClassInfo(Self).Name;
        }

        public static bool ClassNameIs(TClass Self, string Name)
        {
            return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
        }

        public static TClass ClassParent(TClass Self)
        {
            return Self.FClassParent ?? ClassOf(ClassInfo(Self).BaseType);
        }

        public static Type ClassInfo(TClass Self)
        {
            return Type.GetTypeFromHandle(Self.FInstanceTypeHandle);
        }

        public static bool InheritsFrom(TClass Self, TClass AClass)
        {
            return AClass != null && ClassInfo(AClass).IsAssignableFrom(ClassInfo(Self));
        }

        public static MemberInfo MethodAddress(TClass Self, string AName)
        {
            return ClassInfo(Self).GetMethods().FirstOrDefault(m => m.Name == AName);
        }

        public static string MethodName(TClass Self, MemberInfo ACode)
        {
            return ACode == null ? "" : ACode.Name;
        }

        public static object FieldAddress(object Self, string AName)
        {
            return Self.GetType().GetField(AName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// No class here handles messages, so the default handler ignores every one.
        /// </summary>
        public static void Dispatch(object Self, ref object Message)
        {
        }
    }
}
