// Stand-in for iText 7's kernel (iText.Kernel.Geom, iText.Kernel.Pdf): the members that the signer calls.
using System;
using System.IO;

namespace iText.Kernel.Geom
{
    /// <summary>
    /// A rectangle in PDF user space: lower-left corner, width and height in points.
    /// </summary>
    public class Rectangle
    {
        public Rectangle(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        internal float X { get; }
        internal float Y { get; }
        internal float Width { get; }
        internal float Height { get; }
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfReader : IDisposable
    {
        public PdfReader(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; }

        public void Dispose()
        {
            Stream.Dispose();
        }
    }

    public class StampingProperties
    {
        /// <summary>
        /// PDFsharp saves an opened document with the security settings it was read with, so
        /// encryption is kept without anything to record.
        /// </summary>
        public StampingProperties PreserveEncryption()
        {
            return this;
        }
    }
}
