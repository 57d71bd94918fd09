/*
 * Declares the few MSHTML COM interfaces and the click delegate this code uses. The delegate
 * receives an event object, whose srcElement gives an element; from that element its id,
 * attributes, parent and inner or outer markup can be read.
 */
namespace mshtml {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Local type-equivalent declarations of the MSHTML interfaces, matched by GUID, so only the
    /// members used here need declaring; _VtblGap placeholders keep the slots of the others.
    /// </summary>
    [ComImport]
    [ComVisible(true)]
    [Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLEventObj {
        /// <summary>
        /// This is the only member declared, so it must be the first vtable slot after the
        /// IDispatch methods, as it is in the real interface.
        /// </summary>
        [DispId(1001)]
        IHTMLElement srcElement { [DispId(1001)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    }

    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    [TypeLibType(0x1050)]
    [TypeIdentifier]
    public interface IHTMLElement {
        /// <summary>
        /// Each gap name holds a sequence number and the count of slots it skips, here one.
        /// </summary>
        void _VtblGap1_1();
        /// <summary>
        /// The value comes back as a VARIANT converted to object; lFlags defaults to 0.
        /// </summary>
        [DispId(-2147417610)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [TypeLibFunc(0x40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object getAttribute([In, MarshalAs(UnmanagedType.BStr)] string strAttributeName, [In] int lFlags = 0);
        /// <summary>
        /// Skips three slots between getAttribute and id.
        /// </summary>
        void _VtblGap2_3();
        /// <summary>
        /// The setter is declared before the getter because their vtable slots follow that order;
        /// swapping them would call the wrong slot.
        /// </summary>
        [DispId(-2147417110)]
        string id { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(-2147417110)] [param: In, MarshalAs(UnmanagedType.BStr)] set; [DispId(-2147417110)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Skips one slot before parentElement.
        /// </summary>
        void _VtblGap3_1();
        [DispId(-2147418104)]
        IHTMLElement parentElement { [DispId(-2147418104)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Skips 41 slots; if this count is off, innerHTML and outerHTML would be bound to the
        /// wrong slots.
        /// </summary>
        void _VtblGap4_41();
        [DispId(-2147417086)]
        string innerHTML { [DispId(-2147417086)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In] set; [DispId(-2147417086)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Skips two slots between innerHTML and outerHTML.
        /// </summary>
        void _VtblGap5_2();
        [DispId(-2147417084)]
        string outerHTML { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(-2147417084)] [param: In, MarshalAs(UnmanagedType.BStr)] set; [DispId(-2147417084)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    }
    /// <summary>
    /// It is matched by scope GUID and full name to the delegate of the same name, so it counts as
    /// that type.
    /// </summary>
    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_onclickEventHandler")]
    public delegate bool HTMLDocumentEvents2_onclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The document object of the browser (DomDocument); only cast to, no members used.
    /// </summary>
    [ComImport]
    [Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface HTMLDocument {
    }
}
