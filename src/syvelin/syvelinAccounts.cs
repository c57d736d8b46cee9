using System;
using System.Collections.Generic;
using System.IO;

namespace syvelin
{
    // The accounts stored on the device, in accounts.json beside the app (none when the file is missing).
    public class syvelinAccounts
    {
        #region Private Variables

        private List<syvelinIAccount> _allAccounts = new List<syvelinIAccount>();

        #endregion

        #region Public Variables

        public List<syvelinIAccount> allAccounts { get { return _allAccounts; } }

        #endregion

        #region Public Methods

        public void LoadStorage()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "accounts.json");
            _allAccounts = new List<syvelinIAccount>();
            if (File.Exists(file)) {
                _allAccounts.AddRange(System.Text.Json.JsonSerializer.Deserialize<List<syvelinAccount>>(File.ReadAllText(file)));
            }
        }

        #endregion
    }
}
