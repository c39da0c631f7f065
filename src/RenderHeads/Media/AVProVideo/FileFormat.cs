using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum FileFormat
    {
        /// <summary>The file format could not be determined</summary>
        Unknown = 0,

        /// <summary>The file is in HTTP Live Streaming format (.m3u8)</summary>
        HLS = 1,

        /// <summary>The file is in Dynamic Adaptive Streaming over HTTP (DASH) format (.mpd)</summary>
        DASH = 2,

        /// <summary>The file is in Smooth Streaming format (.ism)</summary>
        SmoothStreaming = 3
    }
}
