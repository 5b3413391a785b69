// Stand-in for Borland's VCL (namespace Borland.Vcl): persistent objects, string lists and the
// exceptions that the plug-ins raise or create.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
    public class TFiler
    {
    }

    public interface IDesignerNotify
    {
    }

    /// <summary>
    /// TPersistent is an interface here, not a class as in the VCL, so its default behaviour sits
    /// in TPersistentHelper and each implementer must supply AssignTo, DefineProperties and
    /// GetOwner itself.
    /// </summary>
    public interface TPersistent
    {
        void AssignTo(MarshalByRefObject Dest);
        void DefineProperties(TFiler Filer);
        MarshalByRefObject GetOwner();
    }

    public static class TPersistentHelper
    {
        static string NameOf(object Obj)
        {
            return Obj == null ? "nil" : Obj.GetType().Name;
        }

        public static void Create(TPersistent Self)
        {
        }

        /// <summary>
        /// Hands over to the source's AssignTo; a source that is not persistent can't be assigned.
        /// </summary>
        public static void Assign(TPersistent Self, MarshalByRefObject Source)
        {
            if (Source is TPersistent source)
                source.AssignTo((MarshalByRefObject)Self);
            else
                throw new EConvertError($"Cannot assign a {NameOf(Source)} to a {NameOf(Self)}");
        }

        public static void AssignTo(TPersistent Self, MarshalByRefObject Dest)
        {
            throw new EConvertError($"Cannot assign a {NameOf(Self)} to a {NameOf(Dest)}");
        }

        public static void DefineProperties(TPersistent Self, TFiler Filer)
        {
        }

        public static MarshalByRefObject GetOwner(TPersistent Self)
        {
            return null;
        }

        public static string GetNamePath(TPersistent Self)
        {
            var owner = Self.GetOwner() as TPersistent;
            return owner == null ? NameOf(Self) : GetNamePath(owner) + "." + NameOf(Self);
        }

        /// <summary>
        /// Owners here have no designer either, so there is none to find.
        /// </summary>
        public static IDesignerNotify GetRootDesigner(TPersistent Self)
        {
            return null;
        }
    }

    /// <summary>
    /// Unlike the VCL's TStringList, this one has only the members shown: there is no Count,
    /// sorting, searching or change events.
    /// </summary>
    public class TStringList
    {
        readonly List<string> FList = new List<string>();

        /// <summary>
        /// Items separated by commas; an item holding a space, a control character, a comma or a
        /// double quote is written in double quotes, its inner quotes doubled.
        /// </summary>
        public string CommaText
        {
            get
            {
                return string.Join(",", FList.Select(s => s.Any(c => c <= ' ' || c == ',' || c == '"') ? "\"" + s.Replace("\"", "\"\"") + "\"" : s));
            }
            set
            {
                FList.Clear();
                var text = value ?? "";
                var i = 0;
                while (i < text.Length && text[i] <= ' ') i++;
                while (i < text.Length)
                {
                    var item = new StringBuilder();
                    if (text[i] == '"')
                    {
                        for (i++; i < text.Length; i++)
                        {
                            if (text[i] == '"' && (++i == text.Length || text[i] != '"'))
                                break;
                            item.Append(text[i]);
                        }
                    }
                    else
                    {
                        for (; i < text.Length && text[i] > ' ' && text[i] != ','; i++)
                            item.Append(text[i]);
                    }
                    FList.Add(item.ToString());
                    while (i < text.Length && text[i] <= ' ') i++;
                    if (i < text.Length && text[i] == ',')
                    {
                        if (++i == text.Length)
                            FList.Add("");
                        while (i < text.Length && text[i] <= ' ') i++;
                    }
                }
            }
        }

        public string get_Strings(int Index)
        {
            CheckIndex(Index);
            return FList[Index];
        }

        public void set_Strings(int Index, string Value)
        {
            CheckIndex(Index);
            FList[Index] = Value;
        }

        void CheckIndex(int Index)
        {
            if (Index < 0 || Index >= FList.Count)
                throw new EStringListError($"List index out of bounds ({Index})");
        }

        public int Add(string S)
        {
            FList.Add(S);
            return FList.Count - 1;
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }

    public class EConvertError : Exception
    {
        public EConvertError(string message) : base(message) { }
    }

    public class EStringListError : Exception
    {
        public EStringListError(string message) : base(message) { }
    }

    public class EOleError : Exception
    {
        public EOleError() : base() { }
        public EOleError(string message) : base(message) { }
        public EOleError(string message, Exception innerException) : base(message, innerException) { }

        public class __ClassType : TClass
        {
            public static __ClassType EOleErrorClassType;

            static __ClassType()
            {
                EOleErrorClassType = new __ClassType();
            }

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(EOleError).TypeHandle;
            }

            public virtual object Create()
            {
                return new EOleError();
            }

            public virtual object Create(string message)
            {
                return new EOleError(message);
            }

            public virtual object Create(string message, Exception innerException)
            {
                return new EOleError(message, innerException);
            }
        }
    }
}
