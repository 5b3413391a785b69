/*
 * Implements a plug-in object whose state is a two-item comma text: a TRUE/FALSE option and a
 * result variable name. DesignTimeEdit edits that state in a modal dialog and keeps the result in
 * strNewState. A later call with DisplayDialog false hands it back through NewState, so the dialog
 * call must come first. DesignTimeText also writes strNewState, so a call to it in between
 * replaces the edited state. CompileTimeBuild reads the state to set Fetch and to copy files from
 * ModuleFolder into the build path, and the remaining members forward persistence and
 * class-reference behaviour to the Delphi helper classes.
 */
namespace IDEPlugClass
{
  using System;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using Borland.Vcl;
  using Borland.Vcl.Design;
  using Borland.Delphi.Units;
  using Borland.Vcl.Units;

  /// <summary>
  /// The fixed Guid keeps the same class id for COM callers, and AutoDual exposes the public
  /// members through a dual class interface.
  /// </summary>
  [
    Guid("0DF824AB-4F99-4E5F-917D-848179A3C377"),
    TUnitName("IDEPlugClass"),
    ClassInterface(ClassInterfaceType.AutoDual)
  ]
  public class TIDEClass : MarshalByRefObject, TPersistent
  {
    /// <summary>
    /// Holds the comma text from the last accepted edit, or the description from the last
    /// DesignTimeText call, whichever ran later.
    /// </summary>
    internal string    strNewState;
    /// <summary>
    /// The folder that builds copy from, written through the ModuleFolder property.
    /// </summary>
    internal string    FModuleFolder;

    internal void SetModuleFolder([In] String Value)
    {
      FModuleFolder = Value;
    }

    public TIDEClass()
    {
      TPersistentHelper.Create(this);
    }

    public bool CompileTimeBuild(UInt32 MSIHandle, [In] String State, [In] String BuildPath, bool Build, ref bool Fetch)
    {
      var result = true;

      var SL = new TStringList();
      // State is comma text of two items: "TRUE" or "FALSE", then the result variable name. Both
      // indexes below need at least two items. An empty state, as for a plug-in never edited,
      // becomes "FALSE" with an empty variable, as in DesignTimeEdit.
      SL.CommaText = String.IsNullOrEmpty(State) ? "FALSE," : State;
      var IsTrue = (SL.get_Strings(0) == "TRUE");

      // Fetch is set on every call, even when Build is false, so a caller can learn it without
      // copying anything.
      Fetch = !(IsTrue);
      var Variable = SL.get_Strings(1);
      SL.Free();

      if (Build) // Now actually build
      {
        if (!(IsTrue))
        {
          // Paths are joined with no separator, so ModuleFolder and BuildPath must end in a
          // backslash. For example, "C:\Mod\" gives "C:\Mod\2copy\example.txt". The false argument
          // lets an existing target be overwritten. A failed copy of the plug-in's own files makes
          // the result false; the NetBridge files belong to the host's loader and do not decide it.
          result = Windows.CopyFile(String.Concat(ModuleFolder, "2copy\\example.txt"), String.Concat(BuildPath, "example.txt"), false);
        }
        // The copy is written before "&& result" so mEXEPlug.dll is still copied when the example
        // file failed; with the operands swapped, a false result would skip this copy.
        result = Windows.CopyFile(String.Concat(ModuleFolder, "mEXEPlug.dll"), String.Concat(BuildPath, "mEXEPlug.dll"), false) && result;
        Windows.CopyFile(String.Concat(ModuleFolder, "IDEPlug.dproj_NetBridge.dll"), String.Concat(BuildPath, "IDEPlug.dproj_NetBridge.dll"), false);
        Windows.CopyFile(String.Concat(ModuleFolder, "IDEPlug.dproj_NetBridge.ini"), String.Concat(BuildPath, "IDEPlug.dproj_NetBridge.ini"), false);
      }

      return result;
    }

    /// <summary>
    /// Returns the length of the new comma text when the dialog is accepted, -1 when it is
    /// cancelled, and 0 when no dialog is shown. For example, Option1 checked with variable "X"
    /// stores "TRUE,X" and returns 6.
    /// </summary>
    public int DesignTimeEdit(UInt32 Window, [In] String State, ref String NewState, bool DisplayDialog)
    {
      var result = 0;

      if (DisplayDialog)
      {
        // The dialog form is created fresh on every edit and freed after it closes, so no form
        // outlives the call.
        uIDE.Units.uIDE.IDEPlugIn = new uIDE.TIDEPlugIn(null);

        var SL = new TStringList();
        // An empty state gets its two items added directly, so both indexes below exist.
        if (String.IsNullOrEmpty(State))
        {
          SL.Add("FALSE");
          SL.Add("");
        }
        else
        {
          SL.CommaText = State;
        }

        uIDE.Units.uIDE.IDEPlugIn.Option1.Checked = (SL.get_Strings(0) == "TRUE");
        // Option2 is set to the opposite of Option1 so the pair always shows one choice.
        uIDE.Units.uIDE.IDEPlugIn.Option2.Checked = (!(uIDE.Units.uIDE.IDEPlugIn.Option1.Checked));
        uIDE.Units.uIDE.IDEPlugIn.Variable.Text = SL.get_Strings(1);
        if (uIDE.Units.uIDE.IDEPlugIn.ShowModal() == Controls.mrOk)
        {
          if (uIDE.Units.uIDE.IDEPlugIn.Option1.Checked)
          {
            SL.set_Strings(0, "TRUE");
          }
          else
          {
            SL.set_Strings(0, "FALSE");
          }
          SL.set_Strings(1, uIDE.Units.uIDE.IDEPlugIn.Variable.Text);
          // CommaText quotes items that hold spaces or commas, so a variable such as "my var"
          // gives TRUE,"my var" and reads back as one item.
          strNewState = SL.CommaText;
          result = strNewState.Length;
        }
        else
        {
          // On cancel strNewState keeps its earlier value.
          result = -1;
        }
        SL.Free();

        uIDE.Units.uIDE.IDEPlugIn.Free();
      }
      else
      {
        // Hands back whatever strNewState holds, which is null if neither an accepted edit nor
        // DesignTimeText has run yet.
        NewState = strNewState;
      }

      return result;
    }

    /// <summary>
    /// Builds the one-line description shown for the state and returns its length. For example,
    /// "TRUE,Res" gives ": Do something (get result into variable Res)".
    /// </summary>
    public int DesignTimeText([In] String State, ref String Text)
    {
      var SL = new TStringList();

      // An empty state is read as "FALSE" with an empty variable, as in DesignTimeEdit.
      SL.CommaText = String.IsNullOrEmpty(State) ? "FALSE," : State;
      strNewState = ": ";
      if (SL.get_Strings(0) == "TRUE")
      {
        strNewState += "Do something";
      }
      else
      {
        strNewState += "Do something else";
      }
      if (!String.IsNullOrEmpty(SL.get_Strings(1)))
      {
        strNewState = String.Concat(strNewState, " (get result into variable ", SL.get_Strings(1), ")");
      }
      SL.Free();

      var result = strNewState.Length;

      Text = strNewState;

      return result;
    }

    public void AboutPlugIn(UInt32 Window)
    {
      // Passing the caller's window handle as owner makes the box modal to that window.
      Windows.MessageBox(new IntPtr(Window), "InstallAware Template Delphi Plug-In", "About Plug-In", Windows.MB_OK | Windows.MB_ICONINFORMATION);
    }

    [
      Browsable(false)
    ]
    public string ModuleFolder
    {
      get
      {
        return FModuleFolder;
      }
      [param: In] set
      {
        // The setter goes through SetModuleFolder rather than writing the field directly.
        SetModuleFolder(value);
      }
    }

    /// <summary>
    /// Each explicit interface member forwards to a protected virtual method so a descendant can
    /// override the behaviour the interface exposes.
    /// </summary>
    void TPersistent.AssignTo(MarshalByRefObject Dest)
    {
      this.AssignTo(Dest);
    }

    protected internal virtual void AssignTo(MarshalByRefObject Dest)
    {
      TPersistentHelper.AssignTo(this, Dest);
    }

    void TPersistent.DefineProperties(TFiler Filer)
    {
      this.DefineProperties(Filer);
    }

    protected internal virtual void DefineProperties(TFiler Filer)
    {
      TPersistentHelper.DefineProperties(this, Filer);
    }

    MarshalByRefObject TPersistent.GetOwner()
    {
      return this.GetOwner();
    }

    protected internal virtual MarshalByRefObject GetOwner()
    {
      return TPersistentHelper.GetOwner(this);
    }

    public virtual void Assign(MarshalByRefObject Source)
    {
      TPersistentHelper.Assign(this, Source);
    }

    public virtual String GetNamePath()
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
    /// These static members take the ThisClass reference as Self, standing in for Delphi class
    /// methods.
    /// </summary>
    [TMethod(4)]
    public static String ClassName(ThisClass Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethod(4)]
    public static bool ClassNameIs(ThisClass Self, [In] String Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethod(4)]
    [return: TAliasType(typeof(TClass))]
    public static TClass ClassParent(ThisClass Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethod(4)]
    public static System.Type ClassInfo(ThisClass Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethod(4)]
    public static bool InheritsFrom(ThisClass Self, TClass AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod(4)]
    public static System.Reflection.MemberInfo MethodAddress(ThisClass Self, [In] String AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethod(4)]
    public static String MethodName(ThisClass Self, System.Reflection.MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    public Object FieldAddress([In] String AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref Object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    static TIDEClass()
    {
      // Forces the unit's class constructor to run before the first use of TIDEClass.
      RuntimeHelpers.RunClassConstructor(typeof (IDEPlugClass.Units.IDEPlugClass).TypeHandle);
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ThisClass : TClass
    {
      public static ThisClass IDEPlugClass_TIDEClass_ClassType = null;
      static ThisClass()
      {
        // The class reference is set before TIDEClass's class constructor is forced to run.
        IDEPlugClass_TIDEClass_ClassType = new ThisClass();
        RuntimeHelpers.RunClassConstructor(typeof (TIDEClass).TypeHandle);
      }


      public ThisClass()
      {
        FInstanceTypeHandle = typeof (TIDEClass).TypeHandle;
      }

      public virtual Object Create()
      {
        // Builds a new instance through the public constructor, which runs the persistent setup.
        return new TIDEClass();
      }
    }
  }
}
