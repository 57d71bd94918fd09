using System.Collections.Generic;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Holds the outcome of a login and the list of features it granted. Both values start as null
    /// until they are set.
    /// </summary>
    public class LoginResult
    {
        private string _resultText;
        /// <summary>
        /// Logingresult text that contains information about login activity ("Backend authenticator not available" / "Authentication failed" / "Authentication successful")
        /// </summary>
        public string ResultText
        {
            get { return _resultText; }
            set { _resultText = value; }
        }

        private List<string> _accessedfeatures;
        public List<string> AccessedFeatures
        {
            get { return _accessedfeatures; }
            set { _accessedfeatures = value; }
        }
    }
}
