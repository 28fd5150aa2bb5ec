/*
 * Renders the vendor's home page as a stack of content sections taken from IndexContents, which
 * the IndexPageVM base supplies. Each block gets an outer padded div carrying its OuterClass, with
 * a width-limited container inside it. The block's content type id then picks one of four layouts:
 * one full-width area, or a responsive row of two, three or four boxes. Every area can show an
 * optional image above its HTML content. The page title is the vendor name, and when IndexContents
 * is null only the title is emitted.
 */
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutIndex;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace Ralsara.Client.Vendor.Library.Pages.Index;

/// <summary>
/// Mapped to the site root and rendered inside IndexLayout.
/// </summary>
[Route("/")]
[Layout(typeof(IndexLayout))]
public class IndexPage : IndexPageVM
{
	#region Frontend Methods


	/// <summary>
	/// Builds the render tree by hand. Each sequence number is a fixed constant tied to one code
	/// position, so Blazor's diff can match frames between renders, and numbers repeated across
	/// loop iterations are expected. Every OpenElement must be balanced by a CloseElement in the
	/// same branch, or the rest of the page would nest inside the unclosed element.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #region Component Open/Close
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 => {
            // The title reads VendorInfo without a null check, so VendorInfo must already be
            // loaded when this page first renders.
            __builder2.AddContent(2, VendorService.VendorInfo.VendorName);
            
        }
        ));
        __builder.CloseComponent();
    #endregion

    #region Blocks Loop

    // A null list renders nothing below the title; an empty list renders the same, since the loop
    // never runs.
    if (IndexContents != null)
    {
        // Each block becomes its own section in list order; the sequence numbers inside are reused
        // for every block because they mark code positions, not items.
        foreach (var block in IndexContents)
        {
            #region Section Start

            // Main div.
            __builder.OpenElement(3, "div");
            // OuterClass is appended after a fixed vertical padding; a null OuterClass
            // concatenates as empty, giving just "py-4 ".
            __builder.AddAttribute(4, "class", "py-4 " + block.OuterClass);

            // Inner div.
            __builder.OpenElement(5, "div");
            // The inner container caps width at the xl breakpoint and clips overflow, so wide
            // images or content stay inside the section.
            __builder.AddAttribute(6, "class", "container-xl overflow-hidden");
            
            
            #endregion

	        #region Content Block Rendering

	        #region S-FullWidth

            // The layout is chosen by comparing the block's content type id with the four known
            // definitions in turn. A block whose id matches none still gets its two wrapper divs
            // but no inner content, leaving an empty padded section.
            if (block.ContentType?.Id == ContentTypeDefinitions.FreeFormatFullWidth.Id)
	        {
                __builder.OpenElement(7, "div");
                // In this layout Block1Class goes straight on the content div, without the
                // rounded, full-height styling the box layouts add.
                __builder.AddAttribute(8, "class", block.Block1Class);

                // The image wrapper and img are emitted only when the image path has
                // non-whitespace text; otherwise the content follows directly.
                if (!string.IsNullOrWhiteSpace(block.Block1Image))
                {
                    // Image container
                    __builder.OpenElement(9, "div");
                    __builder.AddAttribute(10, "class", "pb-3");

                    // Image container
                    __builder.OpenElement(11, "img");
                    // Block1ImageDescription becomes the alt text; this image keeps its natural
                    // width up to the container, while box images are stretched with w-100.
                    __builder.AddAttribute(12, "alt", block.Block1ImageDescription);
                    __builder.AddAttribute(13, "src", block.Block1Image);
                    __builder.AddAttribute(14, "class", "img-fluid");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                // The content string is cast to MarkupString, so Blazor inserts it as raw HTML
                // instead of encoding it as text.
                __builder.AddContent(15, (MarkupString) block.Block1Content);

                // Inner div close.
                __builder.CloseElement();
            }

	        #endregion
            #region S-2Box

            else if (block.ContentType?.Id == ContentTypeDefinitions.FreeFormatTwoBox.Id)
            {
                __builder.OpenElement(16, "div");
                // Two boxes: stacked one per row below the md breakpoint, side by side from md up.
                // Each box takes full column height, so both boxes in a row match.
                __builder.AddAttribute(17, "class", "row row-cols-1 row-cols-md-2");

                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "col my-2");

                __builder.OpenElement(20, "div");
                // The block's own class is appended to the shared box styling; rounded corners
                // with overflow-hidden clip the image to the box shape.
                __builder.AddAttribute(21, "class", "h-100 rounded overflow-hidden " + block.Block1Class);

                if (!string.IsNullOrWhiteSpace(block.Block1Image))
                {
                    // Image container
                    __builder.OpenElement(22, "div");

                    // Image container
                    __builder.OpenElement(23, "img");
                    __builder.AddAttribute(24, "alt", block.Block1ImageDescription);
                    __builder.AddAttribute(25, "src", block.Block1Image);
                    __builder.AddAttribute(26, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                // Box content sits in its own padded div below the image, so the image runs edge
                // to edge while the text is inset.
                __builder.OpenElement(27, "div");
                __builder.AddAttribute(28, "class", "p-4");
                __builder.AddContent(29, (MarkupString) block.Block1Content);
                __builder.CloseElement();

                // Ends the first box and its column; the row stays open for the second column.
                __builder.CloseElement();
                __builder.CloseElement();

                // A whitespace-only text node separates the two columns in the markup.
                __builder.AddMarkupContent(30, "\r\n                        ");
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "col my-2");

                __builder.OpenElement(33, "div");
                __builder.AddAttribute(34, "class", "h-100 rounded overflow-hidden " + block.Block2Class);

                // The second box repeats the first with Block2 fields and its own sequence
                // numbers, so the diff never confuses the two boxes.
                if (!string.IsNullOrWhiteSpace(block.Block2Image))
                {
                    // Image container
                    __builder.OpenElement(35, "div");

                    // Image container
                    __builder.OpenElement(36, "img");
                    __builder.AddAttribute(37, "alt", block.Block2ImageDescription);
                    __builder.AddAttribute(38, "src", block.Block2Image);
                    __builder.AddAttribute(39, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(40, "div");
                __builder.AddAttribute(41, "class", "p-4");
                __builder.AddContent(42, (MarkupString) block.Block2Content);
                __builder.CloseElement();


                // Closes the second box, its column and the two-box row, in that order.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            #endregion
            #region S-3Box

            else if (block.ContentType?.Id == ContentTypeDefinitions.FreeFormatThreeBox.Id)
            {
                __builder.OpenElement(43, "div");
                // Three boxes: one per row below the lg breakpoint, three across from lg up. The
                // boxes repeat the two-box pattern with the Block1 to Block3 fields.
                __builder.AddAttribute(44, "class", "row row-cols-1 row-cols-lg-3");

                __builder.OpenElement(45, "div");
                __builder.AddAttribute(46, "class", "col my-2");

                __builder.OpenElement(47, "div");
                __builder.AddAttribute(48, "class", "h-100 rounded overflow-hidden " + block.Block1Class);

                if (!string.IsNullOrWhiteSpace(block.Block1Image))
                {
                    // Image container
                    __builder.OpenElement(49, "div");

                    // Image container
                    __builder.OpenElement(50, "img");
                    __builder.AddAttribute(51, "alt", block.Block1ImageDescription);
                    __builder.AddAttribute(52, "src", block.Block1Image);
                    __builder.AddAttribute(53, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(54, "div");
                __builder.AddAttribute(55, "class", "p-4");
                __builder.AddContent(56, (MarkupString) block.Block1Content);
                __builder.CloseElement();


                __builder.CloseElement();
                __builder.CloseElement();
                // The same whitespace node is emitted between each pair of columns, each with its
                // own sequence number.
                __builder.AddMarkupContent(57, "\r\n                        ");
                __builder.OpenElement(58, "div");
                __builder.AddAttribute(59, "class", "col my-2");

                __builder.OpenElement(60, "div");
                __builder.AddAttribute(61, "class", "h-100 rounded overflow-hidden " + block.Block2Class);

                if (!string.IsNullOrWhiteSpace(block.Block2Image))
                {
                    // Image container
                    __builder.OpenElement(62, "div");

                    // Image container
                    __builder.OpenElement(63, "img");
                    __builder.AddAttribute(64, "alt", block.Block2ImageDescription);
                    __builder.AddAttribute(65, "src", block.Block2Image);
                    __builder.AddAttribute(66, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(67, "div");
                __builder.AddAttribute(68, "class", "p-4");
                __builder.AddContent(69, (MarkupString) block.Block2Content);
                __builder.CloseElement();


                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(70, "\r\n                        ");
                __builder.OpenElement(71, "div");
                __builder.AddAttribute(72, "class", "col my-2");

                __builder.OpenElement(73, "div");
                __builder.AddAttribute(74, "class", "h-100 rounded overflow-hidden " + block.Block3Class);

                // The third box is the last in this layout; Block4 fields are not read here.
                if (!string.IsNullOrWhiteSpace(block.Block3Image))
                {
                    // Image container
                    __builder.OpenElement(75, "div");

                    // Image container
                    __builder.OpenElement(76, "img");
                    __builder.AddAttribute(77, "alt", block.Block3ImageDescription);
                    __builder.AddAttribute(78, "src", block.Block3Image);
                    __builder.AddAttribute(79, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(80, "div");
                __builder.AddAttribute(81, "class", "p-4");
                __builder.AddContent(82, (MarkupString) block.Block3Content);
                __builder.CloseElement();


                // Closes box three, its column and the three-box row.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            #endregion
            #region S-4Box

            else if (block.ContentType?.Id == ContentTypeDefinitions.FreeFormatFourBox.Id)
            {
                __builder.OpenElement(83, "div");
                // Four boxes: one per row at the smallest size, two per row from sm, four across
                // from lg. At two per row the boxes wrap into two rows of two.
                __builder.AddAttribute(84, "class", "row row-cols-1 row-cols-sm-2 row-cols-lg-4");

                __builder.OpenElement(85, "div");
                __builder.AddAttribute(86, "class", "col my-2");

                __builder.OpenElement(87, "div");
                __builder.AddAttribute(88, "class", "h-100 rounded overflow-hidden " + block.Block1Class);

                if (!string.IsNullOrWhiteSpace(block.Block1Image))
                {
                    // Image container
                    __builder.OpenElement(89, "div");

                    // Image container
                    __builder.OpenElement(90, "img");
                    __builder.AddAttribute(91, "alt", block.Block1ImageDescription);
                    __builder.AddAttribute(92, "src", block.Block1Image);
                    __builder.AddAttribute(93, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(94, "div");
                __builder.AddAttribute(95, "class", "p-4");
                __builder.AddContent(96, (MarkupString) block.Block1Content);
                __builder.CloseElement();


                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(97, "\r\n                        ");
                __builder.OpenElement(98, "div");
                __builder.AddAttribute(99, "class", "col my-2");

                __builder.OpenElement(100, "div");
                __builder.AddAttribute(101, "class", "h-100 rounded overflow-hidden " + block.Block2Class);

                if (!string.IsNullOrWhiteSpace(block.Block2Image))
                {
                    // Image container
                    __builder.OpenElement(102, "div");

                    // Image container
                    __builder.OpenElement(103, "img");
                    __builder.AddAttribute(104, "alt", block.Block2ImageDescription);
                    __builder.AddAttribute(105, "src", block.Block2Image);
                    __builder.AddAttribute(106, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(107, "div");
                __builder.AddAttribute(108, "class", "p-4");
                __builder.AddContent(109, (MarkupString) block.Block2Content);
                __builder.CloseElement();


                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(110, "\r\n                        ");
                __builder.OpenElement(111, "div");
                __builder.AddAttribute(112, "class", "col my-2");

                __builder.OpenElement(113, "div");
                __builder.AddAttribute(114, "class", "h-100 rounded overflow-hidden " + block.Block3Class);

                if (!string.IsNullOrWhiteSpace(block.Block3Image))
                {
                    // Image container
                    __builder.OpenElement(115, "div");

                    // Image container
                    __builder.OpenElement(116, "img");
                    __builder.AddAttribute(117, "alt", block.Block3ImageDescription);
                    __builder.AddAttribute(118, "src", block.Block3Image);
                    __builder.AddAttribute(119, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(120, "div");
                __builder.AddAttribute(121, "class", "p-4");
                __builder.AddContent(122, (MarkupString) block.Block3Content);
                __builder.CloseElement();


                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(123, "\r\n                        ");
                __builder.OpenElement(124, "div");
                __builder.AddAttribute(125, "class", "col my-2");

                __builder.OpenElement(126, "div");
                __builder.AddAttribute(127, "class", "h-100 rounded overflow-hidden " + block.Block4Class);

                // Only this layout reads the Block4 fields; the image check and content rendering
                // follow the same pattern as the other boxes.
                if (!string.IsNullOrWhiteSpace(block.Block4Image))
                {
                    // Image container
                    __builder.OpenElement(128, "div");

                    // Image container
                    __builder.OpenElement(129, "img");
                    __builder.AddAttribute(130, "alt", block.Block4ImageDescription);
                    __builder.AddAttribute(131, "src", block.Block4Image);
                    __builder.AddAttribute(132, "class", "img-fluid w-100");
                    __builder.CloseElement();

                    // Image container close.
                    __builder.CloseElement();
                }

                __builder.OpenElement(133, "div");
                __builder.AddAttribute(134, "class", "p-4");
                __builder.AddContent(135, (MarkupString) block.Block4Content);
                __builder.CloseElement();


                // Closes box four, its column and the four-box row, so the section closes below
                // see only the two wrapper divs.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            #endregion

            #endregion
	        #region Section Close

            // Inner div close.
            __builder.CloseElement();

            // Main div close.
            __builder.CloseElement();

			#endregion
        }
    }

	#endregion

}


	#endregion



}
