/*
 * Identifies an element by type and numeric ID, and compares element metadata.
 */
namespace EduUtils.Interface.CapitolInterface {
    public interface IElement {
        CapElementType getElementType();
        int getElementID();
        bool isSameElementMetadata(IElement b);
    }
}
