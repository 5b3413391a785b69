/*
 * Checks the Delphi-style class model: the static class-reference instances that ClassType returns
 * and that create objects, class names matched ignoring case, Assign handing over to a source that
 * refuses, and an exception's class reference whose parent is EOleError's.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using EXEPlugClass;
using IDEPlugClass;
using Xunit;

public class ClassTests
{
    [Fact]
    public void ClassReferencesNameAndCreateTheirClasses()
    {
        var reference = TClass1.__ClassType_TClass1.EXEPlugClass_TClass1_ClassType;
        Assert.Same(reference, new TClass1().ClassType());
        Assert.IsType<TClass1>(reference.Create());
        Assert.Equal("TClass1", TClass1.ClassName(reference));
        Assert.True(TClass1.ClassNameIs(reference, "tclass1"));

        Assert.Same(TIDEClass.ThisClass.IDEPlugClass_TIDEClass_ClassType, new TIDEClass().ClassType());
        // The reference that ClassParent gives must be one the class inherits from.
        Assert.True(TIDEClass.InheritsFrom(TIDEClass.ThisClass.IDEPlugClass_TIDEClass_ClassType, TIDEClass.ClassParent(TIDEClass.ThisClass.IDEPlugClass_TIDEClass_ClassType)));
    }

    [Fact]
    public void AssignHandsOverToTheSourceWhichRefuses()
    {
        var target = new TClass1();
        // The source is the TIDEClass, so the message names it first and the target second.
        var error = Assert.Throws<EConvertError>(() => target.Assign(new TIDEClass()));
        Assert.Equal("Cannot assign a TIDEClass to a TClass1", error.Message);
        // An object with no persistent owner has just its class name as its path.
        Assert.Equal("TClass1", target.GetNamePath());
    }

    [Fact]
    public void EOleRegistrationErrorClassReferenceCreatesTheException()
    {
        var reference = EOleRegistrationError.__ClassType.EOleRegistrationErrorClassType;
        var inner = new Exception("inner");
        var error = Assert.IsType<EOleRegistrationError>(reference.Create("reg failed", inner));
        Assert.Equal("reg failed", error.Message);
        Assert.Same(inner, error.InnerException);
        // Same holds either way, since ClassOf returns EOleError's static instance, not a new
        // reference.
        Assert.Same(EOleError.__ClassType.EOleErrorClassType, TObjectHelper.ClassParent(reference));
    }
}
