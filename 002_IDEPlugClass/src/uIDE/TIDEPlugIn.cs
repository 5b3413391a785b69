/*
 * Declares a form with two buttons, two radio buttons, an edit box and two static texts, along
 * with a nested class agj that builds instances of the form. Static constructors run the uIDE
 * unit's class constructor before the form type is used. agj's static constructor fills bzk and
 * then runs the form's class constructor. agj's bcw and bip hand their arguments straight to the
 * form's two constructors.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using uIDE.Units;
using System;
namespace uIDE
{
    [TUnitName("uIDE")]
    public class TIDEPlugIn : TForm
    {
        public TBitBtn BitBtn1;
        public TBitBtn BitBtn2;
        public TRadioButton Option1;
        public TRadioButton Option2;
        public TEdit Variable;
        public TStaticText Label1;
        public TStaticText Label2;
        static TIDEPlugIn()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::uIDE.Units.uIDE).TypeHandle);
        }
        public TIDEPlugIn(Component AOwner)
            :
            base(AOwner)
        { }
        [TIdentifier("CreateNew")]
        public TIDEPlugIn(Component AOwner, [DefaultParameterValue(0)] int Dummy
            , [In, DefaultParameterValue(default(TCustomForm.agy))] TCustomForm.agy b
        )
            :
            base(AOwner, Dummy, b)
        { }
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class agj : TForm.qo
        {
            public static TIDEPlugIn.agj bzk;
            public agj()
            {
                // Records TIDEPlugIn as the type this agj stands for, matching what bcw and bip
                // create.
                FInstanceTypeHandle = typeof(TIDEPlugIn).TypeHandle;
                FClassParent = TForm.qo.bjt;
            }
            static agj()
            {
                bzk = new TIDEPlugIn.agj();
                RuntimeHelpers.RunClassConstructor(typeof(TIDEPlugIn).TypeHandle);
            }
            public override object bcw(Component AOwner)
            {
                return new TIDEPlugIn(AOwner);
            }
            /// <summary>
            /// Dummy and b pass through unchanged to the CreateNew constructor.
            /// </summary>
            public override object bip(Component AOwner, [DefaultParameterValue(0)] int Dummy
                , [In, DefaultParameterValue(default(TCustomForm.agy))] TCustomForm.agy b
            )
            {
                return new TIDEPlugIn(AOwner, Dummy, b);
            }
        }
    }
}
