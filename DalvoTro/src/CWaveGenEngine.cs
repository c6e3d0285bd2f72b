/*
 * Wraps one native wave-generation engine instance behind a managed object. The constructor gets
 * an opaque handle from WaveGenEngine.dll, each instance method passes that handle and its own
 * arguments to the matching export, and Dispose or the finalizer gives the handle back through
 * ReleaseWaveGenEngine. Every import declares CharSet.Unicode, so the string arguments are
 * marshaled as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace DalvoTro
{
    class CWaveGenEngine
    {
        /// <summary>
        /// Opaque native handle owned by this wrapper; IntPtr.Zero marks it as released, and the
        /// wrappers below pass it on without checking it.
        /// </summary>
        IntPtr m_pThis;
        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr CreateWaveGenEngine();

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void ReleaseWaveGenEngine(IntPtr pThis);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void EngineLoadXmlFromBuff(IntPtr pThis, string strBuff, string strReferencePath);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern int EngineGetNeedGenCount(IntPtr pThis);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void EngineStartGenerate(IntPtr pThis);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void EngineGetGenProgress(IntPtr pThis, ref int nGenIndex, ref int nGenProgress);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void EngineDrawWave(IntPtr pThis, IntPtr hdc, int nBeginLeft, int nBeginTop, int nBeginRight, int nBeginBottom, int nLeftTime, int nRightTime);

        [DllImport("WaveGenEngine.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern void EngineResetWaveInfo(IntPtr pThis);

        public CWaveGenEngine()
        {
            m_pThis = CreateWaveGenEngine();
        }

        /// <summary>
        /// Runs Dispose when the object is collected; because Dispose zeroes the handle, an earlier
        /// explicit Dispose makes this call release nothing a second time.
        /// </summary>
        ~CWaveGenEngine()
        {
            Dispose();
        }
        public void Dispose()
        {
            // The zero check makes repeated calls harmless: the first releases the native instance
            // and clears the handle, later ones skip the release.
            if (m_pThis != IntPtr.Zero)
            {
                ReleaseWaveGenEngine(m_pThis);
                m_pThis = IntPtr.Zero;
            }
        }

        public void LoadXmlFromBuff(string strBuff, string strReferencePath)
        {
            EngineLoadXmlFromBuff(m_pThis, strBuff, strReferencePath);
        }

        public int GetNeedGenCount()
        {
            return EngineGetNeedGenCount(m_pThis);
        }

        public void StartGenerate()
        {
            EngineStartGenerate(m_pThis);
        }

        /// <summary>
        /// The native call writes its results back through both ref arguments, so the caller reads
        /// the index and progress from its own variables afterwards.
        /// </summary>
        public void GetGenProgress(ref int nGenIndex, ref int nGenProgress)
        {
            EngineGetGenProgress(m_pThis, ref nGenIndex, ref nGenProgress);
        }

        /// <summary>
        /// hdc is a device context handle passed straight through; the four bound values and the
        /// two time values reach the native side with no checks or conversion.
        /// </summary>
        public void DrawWave(IntPtr hdc, int nBeginLeft, int nBeginTop, int nBeginRight, int nBeginBottom, int nLeftTime, int nRightTime)
        {
            EngineDrawWave(m_pThis, hdc, nBeginLeft, nBeginTop, nBeginRight, nBeginBottom, nLeftTime, nRightTime);
        }

        public void ResetWaveInfo()
        {
            EngineResetWaveInfo(m_pThis);
        }

    }
}
