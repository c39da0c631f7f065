/*
 * Choice of external JavaScript library for WebGL playback: none, dash.js, hls.js or custom.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public static class WebGL
    {
        public enum ExternalLibrary
        {
            None,
            DashJs,
            HlsJs,
            Custom
        }
    }
}
