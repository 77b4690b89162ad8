/*
 * Decodes a block of viewer settings from a token stream and passes it to a document view.
 * OptionsLoader keeps the view given to its constructor. When Load is called with 5, it reads, in
 * this fixed order, an int of bit flags, an int count, that many strings, a title and a comment.
 * It stores them in a new ViewerOptions and hands that to the view's ApplyRenderInfo.
 * ViewerOptions only holds the decoded values plus a set of file extension constants.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using com.solrivik.viewer;
using java;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;
namespace com.solrivik.viewer
{
    [SourceFile("SourceFile")]
    public class ViewerOptions : java.lang.Object
    {
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewerOptions()
        {
        }

        /// <summary>
        /// Each OptionN field is set in Load from the bit of value N in the flags int.
        /// </summary>
        public bool Option2;

        public bool Option8;

        /// <summary>
        /// Holds the strings in the order they were read, with capacity taken from the count read
        /// just before them.
        /// </summary>
        public ArrayList Items;

        public bool Option64;

        public bool Option1;

        public bool Option4;

        public bool Option16;

        public bool Option32;

        public string Comment;

        public string title;

        /// <summary>
        /// Extension names are lowercase and carry no leading dot.
        /// </summary>
        public const string ExtensionJava = "java";

        public const string ExtensionPdf = "pdf";

        public const string ExtensionCsv = "csv";

        public const string ExtensionHtm = "htm";

        public const string ExtensionXls = "xls";

        public const string ExtensionPs = "ps";

        public const string ExtensionRtf = "rtf";

        public const string ExtensionSvg = "svg";

        public const string ExtensionTxt = "txt";

        public const string ExtensionXml = "xml";

        public const string ExtensionHtml = "html";

        public const string ExtensionPs1 = "ps1";

        public const string ExtensionPs2 = "ps2";

        public const string ExtensionPs3 = "ps3";

        public const string ExtensionJra = "jra";

        public const string ExtensionJar = "jar";

        public const string ExtensionJpg = "jpg";

        public const string ExtensionPng = "png";

        public const string ExtensionBmp = "bmp";

        public const string ExtensionGif = "gif";
    }

    [SourceFile("SourceFile")]
    public class OptionsLoader : Loader
    {
        [LineNumberTable(new byte[]
        {
            159,
            159,
            104,
            103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionsLoader(DocumentView view)
        {
            Owner = view;
        }

        /// <summary>
        /// This view receives each decoded ViewerOptions and is set once by the constructor.
        /// </summary>
        internal DocumentView Owner;

        [LineNumberTable(new byte[]
        {
            159,
            164,
            102
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ParseInput()
        {
            ReadTokens();
        }

        [LineNumberTable(new byte[]
        {
            159,
            168,
            103,
            134,
            103,
            108,
            108,
            108,
            108,
            109,
            109,
            173,
            103,
            108,
            102,
            50,
            198,
            108,
            140,
            141,
            130
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool Load(int i)
        {
            bool result;
            // Only selector 5 is decoded here; the method returns false after handling it and true
            // for any other value, reading nothing in that case.
            if (i == 5)
            {
                ViewerOptions options = new ViewerOptions();
                int flags = ReadInt();
                // For example, flags 5 (binary 101) sets Option1 and Option4 and leaves the other
                // five false; bits above 64 are ignored.
                options.Option1 = (flags & 1) > 0;
                options.Option2 = (flags & 2) > 0;
                options.Option4 = (flags & 4) > 0;
                options.Option8 = (flags & 8) > 0;
                options.Option16 = (flags & 16) > 0;
                options.Option32 = (flags & 32) > 0;
                options.Option64 = (flags & 64) > 0;
                int count = ReadInt();
                // A count of 0 gives an empty list and skips the loop, while a negative count
                // makes the ArrayList constructor throw.
                options.Items = new ArrayList(count);
                int index = 0;
                // Exactly count strings are read, so the count must match what the server wrote or
                // the title and comment reads fall out of step.
                for (; ; )
                {
                    if (index >= count)
                    {
                        break;
                    }
                    options.Items.add(ReadString());
                    index++;
                }

                options.title = ReadString();
                options.Comment = ReadString();
                // The view gets the object only after every field has been filled.
                Owner.ApplyRenderInfo(options);
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }
    }
}
