using System;
using Autodesk.Revit.DB;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// A transaction on a document that is either the caller's own or borrowed: with ownTransaction
    /// set it opens, commits and rolls back a Revit transaction of its own (unless one is already
    /// open on the document, which it then leaves to its owner); without it, the changes go into
    /// the transaction the caller keeps open, and Start, Commit and RollBack do nothing.
    /// </summary>
    public class RvtTransaction : IDisposable
    {
        private readonly Document m_document;
        private readonly string m_name;
        private readonly bool m_ownTransaction;
        private Transaction m_transaction;
        private SubTransaction m_subTransaction;

        public RvtTransaction(Document document, string name, bool ownTransaction)
        {
            m_document = document;
            m_name = name;
            m_ownTransaction = ownTransaction;
        }

        public void Start()
        {
            if (!m_ownTransaction || HasStarted() || m_document == null || m_document.IsModifiable)
                return;
            m_transaction = new Transaction(m_document, m_name);
            m_transaction.Start();
        }

        public bool HasStarted()
        {
            return m_transaction != null && m_transaction.GetStatus() == TransactionStatus.Started;
        }

        public void Commit()
        {
            if (HasStarted())
                m_transaction.Commit();
        }

        public void RollBack()
        {
            if (m_subTransaction != null && m_subTransaction.GetStatus() == TransactionStatus.Started)
                m_subTransaction.RollBack();
            if (HasStarted())
                m_transaction.RollBack();
        }

        public void StartSubTransaction()
        {
            m_subTransaction = new SubTransaction(m_document);
            m_subTransaction.Start();
        }

        public void CommitSubTransaction()
        {
            if (m_subTransaction != null && m_subTransaction.GetStatus() == TransactionStatus.Started)
                m_subTransaction.Commit();
        }

        /// <summary>
        /// An own transaction still open is rolled back, as a Revit transaction is.
        /// </summary>
        public void Dispose()
        {
            RollBack();
            if (m_transaction != null)
                m_transaction.Dispose();
        }
    }
}
