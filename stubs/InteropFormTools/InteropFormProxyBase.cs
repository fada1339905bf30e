// Stand-in for Microsoft.InteropFormTools.InteropFormProxyBase (Microsoft Interop Forms Toolkit, not
// served by any registry): the base of a COM-visible proxy that holds one Windows Forms form.
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.InteropFormTools
{
    [ComVisible(true)]
    public class InteropFormProxyBase
    {
        private Form mRegisteredForm;

        /// <summary>
        /// The form this proxy forwards to.
        /// </summary>
        public Form FormInstance { get; set; }

        /// <summary>
        /// Keeps FormInstance as the proxy's live form.
        /// </summary>
        public void RegisterFormInstance()
        {
            mRegisteredForm = FormInstance;
        }

        /// <summary>
        /// Closes and disposes the live form and lets it go.
        /// </summary>
        public void UnregisterFormInstance()
        {
            if (mRegisteredForm != null)
            {
                mRegisteredForm.Close();
                mRegisteredForm.Dispose();
                mRegisteredForm = null;
            }
        }
    }
}
