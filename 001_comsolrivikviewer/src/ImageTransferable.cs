/*
 * Copies an image to the system clipboard by drawing it into an ARGB buffer and wrapping that
 * buffer in a Transferable that offers only the image flavor.
 */
using IKVM.Attributes;
using java.awt;
using java.awt.datatransfer;
using java.awt.image;
using javax.swing;
namespace com.solrivik.viewer
{
    public class ImageTransferable : java.lang.Object, Transferable
    {
        private Image image;

        public ImageTransferable(Image i)
            : base()
        {
            image = i;
        }

        public static void CopyImageToClipboard(Image i)
        {
            // Building an ImageIcon waits on a MediaTracker for the image to load, so getWidth and
            // getHeight give real sizes instead of -1; the icon itself is discarded.
            new ImageIcon(i);
            BufferedImage buffered = new BufferedImage(i.getWidth(null), i.getHeight(null), BufferedImage.TYPE_INT_ARGB);
            buffered.createGraphics().drawImage(i, 0, 0, null);
            ImageTransferable transferable = new ImageTransferable(buffered);
            Toolkit toolkit = Toolkit.getDefaultToolkit();
            // A null owner means no notice is sent when other content later replaces the
            // clipboard.
            toolkit.getSystemClipboard().setContents(transferable, null);
        }

        [Throws(new string[]
        {
            "java.awt.datatransfer.UnsupportedFlavorException"
        })]
        public virtual object getTransferData(DataFlavor df)
        {
            if (!df.equals(DataFlavor.imageFlavor))
            {
                throw new UnsupportedFlavorException(df);
            }

            return image;
        }

        public virtual bool isDataFlavorSupported(DataFlavor df)
        {
            return df.equals(DataFlavor.imageFlavor);
        }

        public virtual DataFlavor[] getTransferDataFlavors()
        {
            DataFlavor[] array = new DataFlavor[1];
            array[0] = DataFlavor.imageFlavor;
            return array;
        }
    }
}
