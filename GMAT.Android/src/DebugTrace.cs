/*
 * Implements the MvvmCross trace interface with empty methods, so every trace message passed to it
 * is dropped whatever its level or tag.
 */
using System;
using Cirrious.CrossCore.Platform;
using Android.Util;

namespace GMAT.Android
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
        }

    }
}
