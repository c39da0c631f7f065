/*
 * Builds a scene name from two numbers and parses a name back into numbers.
 */
namespace EduUtils.Interface.Scorekeeping {
    public interface ISceneNameHandler {

        string contruct(int cap, int game);

        int[] parse(string name);

    }
}
