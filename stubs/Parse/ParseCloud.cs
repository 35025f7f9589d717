// Stand-in for the Parse SDK's cloud functions (see ParseClient.cs). The billing answer is always
// unpaid.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseCloud
    {
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            ParseClient.CheckInitialized();
            if (name == "getSubscriptionInfo")
                return Task.FromResult((T)(object)"{\"success\": false}");
            return Task.FromException<T>(new ParseException("Invalid function: \"" + name + "\""));
        }
    }
}
