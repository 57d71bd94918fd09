/*
 * Declares the contract for a component browser window. It has read-write search and filter
 * settings, product and URL values, and the form calls to show it modally or not, activate it,
 * close it and dispose it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalneFen.Definitions;

// ReSharper disable CheckNamespace

namespace RalneFen.Content {
    /// <summary>
    /// Extends IContainerControl, so an implementer is a WinForms container control with an active
    /// control.
    /// </summary>
    public interface IComponentBrowser : IContainerControl {
        #region Properties
        string Brand { get; set; }
        bool DoAutoSearch { get; set; }
        string IDXDomainFilter { get; set; }
        string EtimClassFilter { get; set; }
        Uri browserUrl { get; set; }
        string EtimGroupFilter { get; set; }
        string fileName { get; set; }
        List<string> ElementUrls { get; set; }
        Product EtimProduct { get; set; }
        string LastCriteria { get; set; }
        string PreSetSearchCriteria { get; set; }
        string ProductGuid { get; set; }
        List<string> ProductList { get; set; }
        string SearchLanguage { get; set; }
        bool IsDisposed { get; }
        #endregion

        #region Methods
        DialogResult ShowDialog();
        void Dispose();
        void Show();
        void Close();
        void Activate();
        #endregion
    }
}
