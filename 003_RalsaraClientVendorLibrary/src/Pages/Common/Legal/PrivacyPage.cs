/*
 * Renders a fixed privacy policy page at /privacy-policy under CommonLayout, with the vendor's
 * name from VendorService placed in the title and in several paragraphs. Most of the text is
 * static markup. Only the paragraphs that mention the vendor name are built element by element, so
 * the name can be added as content. PrivacyPageVM adds no members, so everything the page uses
 * beyond its own text comes from PageVMBase.
 */
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Common.Legal;

[Layout(typeof(CommonLayout))]
[Route("/privacy-policy")]
public class PrivacyPage : PrivacyPageVM
{
    /// <summary>
    /// Sequence numbers 0 to 55 are constant per call and increase through the method; Blazor's
    /// diff matches frames by them, so adding a frame means giving it a new number in order, not
    /// reusing one.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // PageTitle sets the browser tab title from its ChildContent, for example "Privacy Policy
        // | Shop" when VendorName is "Shop".
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(2, "Privacy Policy | ");
            // VendorInfo is dereferenced here without ?., so this page needs VendorInfo set before
            // it first renders, or rendering throws.
            __builder2.AddContent(3, VendorService.VendorInfo.VendorName);
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n\r\n");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "container-lg text-start");
        // AddMarkupContent inserts these strings as raw HTML, so their h1, h2, p and ul tags
        // render as elements; the tab and CRLF text between them is only whitespace.
        __builder.AddMarkupContent(7, "<h1>Privacy Policy</h1>\r\n\r\n\t");
        __builder.AddMarkupContent(8, "<h2>Summary</h2>\r\n\t");
        // This paragraph is built with OpenElement instead of a single markup string because it
        // interleaves static text with the vendor name.
        __builder.OpenElement(9, "p");
        __builder.AddContent(10, "At ");
        // AddContent with a string HTML-encodes it, so a vendor name containing characters such as
        // < or & appears as those characters rather than becoming markup.
        __builder.AddContent(11, VendorService.VendorInfo.VendorName);
        __builder.AddContent(12, ", accessible from TODO:VendorService.Host, one of our main priorities is the privacy of our visitors. This Privacy Policy document contains types of information that is collected and recorded by ");
        __builder.AddContent(13, VendorService.VendorInfo.VendorName);
        __builder.AddContent(14, " and how we use it.");
        __builder.CloseElement();
        __builder.AddMarkupContent(15, "\r\n\t");
        __builder.AddMarkupContent(16, "<p>If you have additional questions or require more information about our Privacy Policy, do not hesitate to contact us.</p>\r\n\t");
        __builder.OpenElement(17, "p");
        __builder.AddContent(18, "This Privacy Policy applies only to our online activities and is valid for visitors to our website with regards to the information that they shared and/or collect in ");
        __builder.AddContent(19, VendorService.VendorInfo.VendorName);
        __builder.AddContent(20, ". This policy is not applicable to any information collected offline or via channels other than this website.");
        __builder.CloseElement();
        __builder.AddMarkupContent(21, "\r\n\r\n\t");
        __builder.AddMarkupContent(22, "<h2>Consent</h2>\r\n\t");
        __builder.AddMarkupContent(23, "<p>By using our website, you hereby consent to our Privacy Policy and agree to its terms.</p>\r\n\r\n\t");
        __builder.AddMarkupContent(24, "<h2>Information we collect</h2>\r\n\t");
        __builder.AddMarkupContent(25, "<p>The personal information that you are asked to provide, and the reasons why you are asked to provide it, will be made clear to you at the point we ask you to provide your personal information.</p>\r\n\t");
        __builder.AddMarkupContent(26, "<p>If you contact us directly, we may receive additional information about you such as your name, email address, phone number, the contents of the message and/or attachments you may send us, and any other information you may choose to provide.</p>\r\n\t");
        __builder.AddMarkupContent(27, "<p>When you register for an Account, we may ask for your contact information, including items such as name, company name, address, email address, and telephone number.</p>\r\n\r\n\t");
        __builder.AddMarkupContent(28, "<h2>How we use your information</h2>\r\n\t");
        __builder.AddMarkupContent(29, "<p>We use the information we collect in various ways, including to:</p>\r\n\t");
        // All seven bullets come as one markup frame, so editing a list item means editing this
        // single string.
        __builder.AddMarkupContent(30, "<ul><li>Provide, operate, and maintain our website</li>\r\n\t\t<li>Improve, personalize, and expand our website</li>\r\n\t\t<li>Understand and analyze how you use our website</li>\r\n\t\t<li>Develop new products, services, features, and functionality</li>\r\n\t\t<li>Communicate with you, either directly or through one of our partners, including for customer service, to provide you with updates and other information relating to the website, and for marketing and promotional purposes</li>\r\n\t\t<li>Send you emails</li>\r\n\t\t<li>Find and prevent fraud</li></ul>\r\n\r\n\t");
        __builder.AddMarkupContent(31, "<h2>Log Files</h2>\r\n\t");
        __builder.OpenElement(32, "p");
        __builder.AddContent(33, VendorService.VendorInfo.VendorName);
        __builder.AddContent(34, " follows a standard procedure of using log files. These files log visitors when they visit websites. All hosting companies do this and a part of hosting services' analytics. The information collected by log files include internet protocol (IP) addresses, browser type, Internet Service Provider (ISP), date and time stamp, referring/exit pages, and possibly the number of clicks. These are not linked to any information that is personally identifiable. The purpose of the information is for analyzing trends, administering the site, tracking users' movement on the website, and gathering demographic information.");
        __builder.CloseElement();
        __builder.AddMarkupContent(35, "\r\n\r\n\t");
        __builder.AddMarkupContent(36, "<h2>Cookies</h2>\r\n\t");
        // Same pattern as the other vendor-name paragraphs: open p, static text, name, static
        // text, close; each OpenElement needs its matching CloseElement.
        __builder.OpenElement(37, "p");
        __builder.AddContent(38, "Like any other website, ");
        __builder.AddContent(39, VendorService.VendorInfo.VendorName);
        __builder.AddContent(40, " uses 'cookies'. These cookies are used to store information including visitors' preferences, and the pages on the website that the visitor accessed or visited. The information is used to optimize the users' experience by customizing our web page content based on visitors' browser type and/or other information.");
        __builder.CloseElement();
        __builder.AddMarkupContent(41, "\r\n\r\n\t");
        // The six rights that follow are separate markup frames, sequences 44 to 49, each one
        // paragraph.
        __builder.AddMarkupContent(42, "<h2>GDPR Data Protection Rights</h2>\r\n\t");
        __builder.AddMarkupContent(43, "<p>We would like to make sure you are fully aware of all of your data protection rights. Every user is entitled to the following:</p>\r\n\t");
        __builder.AddMarkupContent(44, "<p>The right to access – You have the right to request copies of your personal data.</p>\r\n\t");
        __builder.AddMarkupContent(45, "<p>The right to rectification – You have the right to request that we correct any information you believe is inaccurate. You also have the right to request that we complete the information you believe is incomplete.</p>\r\n\t");
        __builder.AddMarkupContent(46, "<p>The right to erasure – You have the right to request that we erase your personal data, under certain conditions.</p>\r\n\t");
        __builder.AddMarkupContent(47, "<p>The right to restrict processing – You have the right to request that we restrict the processing of your personal data, under certain conditions.</p>\r\n\t");
        __builder.AddMarkupContent(48, "<p>The right to object to processing – You have the right to object to our processing of your personal data, under certain conditions.</p>\r\n\t");
        __builder.AddMarkupContent(49, "<p>The right to data portability – You have the right to request that we transfer the data that we have collected to another organization, or directly to you, under certain conditions.</p>\r\n\t");
        __builder.AddMarkupContent(50, "<p>If you make a request, we have one month to respond to you. If you would like to exercise any of these rights, please contact us.</p>\r\n\r\n\t");
        __builder.AddMarkupContent(51, "<h2>Children's Information</h2>\r\n\t");
        __builder.OpenElement(52, "p");
        __builder.AddContent(53, "Another part of our priority is adding protection for children while using the internet. We encourage parents and guardians to observe, participate in, and/or monitor and guide their online activity. ");
        __builder.AddContent(54, VendorService.VendorInfo.VendorName);
        __builder.AddContent(55, " does not knowingly collect any Personal Identifiable Information from children under the age of 13. If you think that your child provided this kind of information on our website, we strongly encourage you to contact us immediately and we will do our best efforts to promptly remove such information from our records.");
        __builder.CloseElement();
        // The final CloseElement closes the container div opened at sequence 5; the one before it
        // closes the children's-information paragraph.
        __builder.CloseElement();
    }
}

/// <summary>
/// Adds no members, so PrivacyPage gets VendorService and the rest of its behaviour from PageVMBase
/// alone.
/// </summary>
public class PrivacyPageVM : PageVMBase
{
}
