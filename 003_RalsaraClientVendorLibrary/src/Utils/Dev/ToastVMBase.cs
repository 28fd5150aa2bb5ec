/*
 * Base for toast components. It injects AppJS and, on initialization, gives each instance a unique
 * id of toast_ plus a new Guid. Its Dispose does nothing.
 */
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Shared.ClientDefinitions;
using Microsoft.AspNetCore.Components;
using System;

namespace Ralsara.Client.Vendor.Library.Utils.Dev;

public class ToastVMBase : ComponentBase, IDisposable
{
    [Inject] protected AppJS JS { get; set; } = default!;
    protected override void OnInitialized()
    {
        Id = "toast_" + Guid.NewGuid().ToString();
        base.OnInitialized();
    }

    public string Id { get; set; } = default!;

    public void Dispose()
    {
    }
}
