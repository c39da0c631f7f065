/*
 * Main category of a playlist action: game, movie, jumper or none.
 */
namespace EduUtils.Interface.InterfacePlayList {
    public enum ActionType {

        GAME = 0,
        MOVIE = 1,
        JUMPER = 2,
        NONE = 3

    }

}
