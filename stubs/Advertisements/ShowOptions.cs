// Stand-in for the rewarded video ads service's show options.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
