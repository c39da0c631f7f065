/*
 * Kinds of platform identifier used for code authentication, with NONE as zero.
 */
using UnityEngine;

namespace EduUtils.Interface.DRM.Helpers {
    public enum CodeAuthType {

        NONE = 0,

        HW_ID = 1,
        G_ID = 2,
        A_ID = 3,

    }

}
