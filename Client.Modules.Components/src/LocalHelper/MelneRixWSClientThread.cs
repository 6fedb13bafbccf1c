/*
 * Owns one native XDesignEx handle, created in the constructor and released by the finalizer.
 */
using System;

namespace Client.Modules.Components.LocalHelper
{
    public class MelneRixWSClientThread
    {
        public IntPtr m_soap;
        public MelneRixWSClientThread()
        {
            m_soap = DLD_XDesign.wsCreateStructSoap();
        }

        ~MelneRixWSClientThread()
        {
            DLD_XDesign.wsDestoryStructSoap(m_soap);
        }
    }
}
