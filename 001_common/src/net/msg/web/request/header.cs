using System;
using System.Reflection;

namespace common.net.msg.web.request {
    /// <summary>
    /// What the web client reads off a request: its attributes and, through the manager, the
    /// response type that answers it.
    /// </summary>
    public partial class header {
        public string get_uri_path() {
            var uri = GetType().GetCustomAttribute<uriAttribute>(false);
            return uri == null ? string.Empty : uri.path;
        }

        public trans get_transaction_type() {
            var transaction = GetType().GetCustomAttribute<transactionAttribute>(false);
            return transaction == null ? trans.none : transaction.type;
        }

        public Type get_response_type(manager messages) {
            return messages.find_response_type(get_uri_path());
        }
    }
}
