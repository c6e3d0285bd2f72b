/*
 * Event data carrying one note object, settable only by its constructor.
 */
using System;

namespace DalvoTro
{
	class ObjEventArgs : System.EventArgs
	{
		public CNoteObject obj { get; private set; }

		public ObjEventArgs( CNoteObject obj )
		{
			this.obj = obj;
		}
	}
}
