/*
 * Media error codes, with load and decode failures spaced by hundreds.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100,
        DecodeFailed = 200
    }
}
