/*
 * Supplies a platform identifier string together with the CodeAuthType it represents.
 */
using UnityEngine;

namespace EduUtils.Interface.DRM.Helpers {
    public interface IPlatformID {

        string getID();

        CodeAuthType getAuthType();

    }
}
