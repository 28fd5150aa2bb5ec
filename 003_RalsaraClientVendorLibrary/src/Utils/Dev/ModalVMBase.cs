/*
 * Base for modal components. It injects AppJS and, on initialization, assigns each instance a
 * unique id of modal_ plus a new Guid.
 */
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Microsoft.AspNetCore.Components;
using System;

namespace Ralsara.Client.Vendor.Library.Utils.Dev;

public class ModalVMBase : ComponentBase
{
    [Inject] protected AppJS JS { get; set; } = default!;

    protected override void OnInitialized()
    {
        Id = "modal_" + Guid.NewGuid().ToString();
        base.OnInitialized();
    }

    public string Id { get; set; } = default!;
}
