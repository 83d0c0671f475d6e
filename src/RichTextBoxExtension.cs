/*
 * Maps a character offset in a RichTextBox to a TextPointer by walking the document forward from
 * ContentStart.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace TormeLia
{
    public static class RichTextBoxExtension
    {
        public static TextPointer GetTextPointerAtOffset(this RichTextBox richTextBox, int offset)
        {
            var docStart = richTextBox.Document.ContentStart;

            var charCounter = 0;

            // Text runs that end before the offset are skipped in one jump. Otherwise the pointer
            // moves one position per pass: a closing paragraph tag counts two characters, an
            // embedded element counts one, and other tags count none.
            while (docStart.CompareTo(richTextBox.Document.ContentEnd) < 0)
            {
                switch (docStart.GetPointerContext(LogicalDirection.Forward))
                {
                    case TextPointerContext.ElementEnd:
                        if (docStart.GetAdjacentElement(LogicalDirection.Forward) is Paragraph)
                        {
                            charCounter += 2;
                        }
                        break;
                    case TextPointerContext.EmbeddedElement:
                        charCounter++;
                        break;
                    case TextPointerContext.Text:
                        var textLength = docStart.GetTextRunLength(LogicalDirection.Forward);

                        if (textLength > 0 && (textLength + charCounter) < offset)
                        {
                            charCounter += textLength;
                            docStart = docStart.GetPositionAtOffset(textLength);
                            if (charCounter <= offset) continue;
                        }
                        else
                        {
                            charCounter++;
                        }
                        break;
                }

                // Stops once the counter passes offset. For example, in a run with nothing counted
                // before it, offset 3 leaves the pointer three positions into the run. If the
                // offset is never passed, the walk ends at ContentEnd.
                if (charCounter > offset)
                    break;

                docStart = docStart.GetPositionAtOffset(1, LogicalDirection.Forward);
            }

            return docStart;
        }
    }
}
