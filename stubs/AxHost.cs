// Stand-in for the ActiveX hosting of System.Windows.Forms.AxHost, which Mono does not have (it
// creates no COM object, throws on Visible, on showing and on ConnectionPointCookie). Axscip2
// (AxFSSCIP2Lib) derives from this class instead, and its cookie is this class's
// ConnectionPointCookie. What it does, as the Windows AxHost would:
// - at EndInit, or when the handle is created, it creates the component named by the CLSID (the
//   class in this assembly that carries that Guid), hands it to GetOcx, then calls
//   AttachInterfaces and CreateSink;
// - the control itself behaves as a plain Control: showing, hiding and scaling go to Control's
//   own code, not to Mono's AxHost, which throws there;
// - on Dispose it calls DetachSink and lets the component go.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace Stubs
{
    public abstract class AxHost : System.Windows.Forms.AxHost, ISupportInitialize
    {
        private delegate void MessageCall(Control c, ref Message m);
        private delegate bool PreProcessCall(Control c, ref Message m);

        private static readonly FieldInfo s_fieldInstance = typeof(System.Windows.Forms.AxHost).GetField("instance", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly Action<Control> s_createHandle = ControlCall<Action<Control>>("CreateHandle");
        private static readonly Action<Control, bool> s_setVisibleCore = ControlCall<Action<Control, bool>>("SetVisibleCore", typeof(bool));
        private static readonly Action<Control, EventArgs> s_onHandleCreated = ControlCall<Action<Control, EventArgs>>("OnHandleCreated", typeof(EventArgs));
        private static readonly Action<Control, EventArgs> s_onLostFocus = ControlCall<Action<Control, EventArgs>>("OnLostFocus", typeof(EventArgs));
        private static readonly MessageCall s_wndProc = ControlCall<MessageCall>("WndProc", typeof(Message).MakeByRefType());
        private static readonly PreProcessCall s_preProcessMessage = ControlCall<PreProcessCall>("PreProcessMessage", typeof(Message).MakeByRefType());
        private static readonly Func<Control, char, bool> s_processMnemonic = ControlCall<Func<Control, char, bool>>("ProcessMnemonic", typeof(char));
        private static readonly Func<Control, char, bool> s_isInputChar = ControlCall<Func<Control, char, bool>>("IsInputChar", typeof(char));
        private static readonly Func<Control, Rectangle, SizeF, BoundsSpecified, Rectangle> s_getScaledBounds =
            ControlCall<Func<Control, Rectangle, SizeF, BoundsSpecified, Rectangle>>("GetScaledBounds", typeof(Rectangle), typeof(SizeF), typeof(BoundsSpecified));

        private readonly Guid m_clsid;
        private bool m_bAttached;

        protected AxHost(string clsid)
            : base(clsid)
        {
            m_clsid = new Guid(clsid);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Attach();
        }

        protected override void CreateHandle()
        {
            if (!IsHandleCreated)
            {
                Attach();
                s_createHandle(this);
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            s_setVisibleCore(this, value);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            s_onHandleCreated(this, e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            s_onLostFocus(this, e);
        }

        protected override void WndProc(ref Message m)
        {
            s_wndProc(this, ref m);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            return s_preProcessMessage(this, ref msg);
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            return s_processMnemonic(this, charCode);
        }

        protected override bool IsInputChar(char charCode)
        {
            return s_isInputChar(this, charCode);
        }

        protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            return s_getScaledBounds(this, bounds, factor, specified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_bAttached)
            {
                DetachSink();
                s_fieldInstance.SetValue(this, null);
                m_bAttached = false;
            }
            base.Dispose(disposing);
        }

        private void Attach()
        {
            if (m_bAttached)
            {
                return;
            }
            foreach (Type type in typeof(AxHost).Assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && type.GUID == m_clsid)
                {
                    s_fieldInstance.SetValue(this, Activator.CreateInstance(type));
                    m_bAttached = true;
                    AttachInterfaces();
                    CreateSink();
                    return;
                }
            }
        }

        /// <summary>
        /// A delegate that calls Control's own method (not the override of AxHost) on its first
        /// argument.
        /// </summary>
        private static T ControlCall<T>(string strName, params Type[] paramTypes) where T : class
        {
            MethodInfo method = typeof(Control).GetMethod(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, paramTypes, null);
            Type[] types = new Type[paramTypes.Length + 1];
            types[0] = typeof(Control);
            paramTypes.CopyTo(types, 1);
            DynamicMethod dm = new DynamicMethod("Control_" + strName, method.ReturnType, types, typeof(AxHost), true);
            ILGenerator il = dm.GetILGenerator();
            for (int i = 0; i < types.Length; i++)
            {
                il.Emit(OpCodes.Ldarg, i);
            }
            il.Emit(OpCodes.Call, method);
            il.Emit(OpCodes.Ret);
            return (T)(object)dm.CreateDelegate(typeof(T));
        }

        /// <summary>
        /// Connects a sink to the events of a component of this assembly (one that implements
        /// IConnectionSource), as COM's connection point would.
        /// </summary>
        public new class ConnectionPointCookie
        {
            private IConnectionSource m_source;
            private object m_sink;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                m_source = source as IConnectionSource;
                if (m_source == null || !eventInterface.IsInstanceOfType(sink))
                {
                    throw new InvalidCastException();
                }
                m_sink = sink;
                m_source.Advise(sink);
            }

            public void Disconnect()
            {
                m_source.Unadvise(m_sink);
            }
        }
    }

    /// <summary>
    /// A component that raises its events on the sinks advised to it.
    /// </summary>
    public interface IConnectionSource
    {
        void Advise(object sink);
        void Unadvise(object sink);
    }
}
