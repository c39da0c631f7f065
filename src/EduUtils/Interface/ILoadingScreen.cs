/*
 * Loading screen contract: fade in, fade out with an AsyncOperation, a duration, forced visibility
 * and a FadeDone event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Interface {
    public interface ILoadingScreen {

        event UnityAction<ILoadingScreen, int> FadeDone;
       
        void startFadeIn();

        void startFadeOut(AsyncOperation op);

        float getDuration();

        void forceVisible(bool visible);

    }

}
