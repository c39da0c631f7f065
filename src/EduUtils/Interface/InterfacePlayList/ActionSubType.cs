/*
 * Finer categories for a playlist action, including game intro, difficulty and non-visual steps.
 */
namespace EduUtils.Interface.InterfacePlayList {
        public enum ActionSubType {

        NONE = 0,

        PART = 1,
        GAME_INTRO = 2,
        GAME_DIFICULTY = 3,

        NON_VISUAL = 4,

        NONE_BLOCKING_OUTRO = 5

    }

}
