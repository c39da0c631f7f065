/*
 * Turns an InterfaceAction into the IElement it refers to.
 */
using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.InterfacePlayList {
    public interface IInterfaceActionNameParser {

        IElement parse(InterfaceAction action);

    }
}
