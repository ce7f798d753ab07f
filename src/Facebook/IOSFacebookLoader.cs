using UnityEngine;
using FB;

namespace Facebook
{
    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        public IOSFacebookLoader()
			: base()
        {
        }
        
        /// <summary>
        /// Returns the iOS IFacebook component, adding a new one if none exists yet.
        /// </summary>
        override protected IFacebook fb
        {
            get
            {
                // DO NOT MODIFY the contents of this property by hand.  
                // Generate it through the MenuItem:  Facebook->Set IOS Active Loader
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
