/*
 * An Image subclass that adds nothing and can be used wherever an Image is.
 */
using UnityEngine.UI;

public class CustomImage : Image {

}
