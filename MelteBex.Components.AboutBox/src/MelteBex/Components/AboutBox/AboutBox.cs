/*
 * Builds a fixed-size About dialog in code and fills it when it loads. The product label takes the
 * configured name or falls back to the assembly's metadata, the version label shows the assembly
 * version, and the icon's visibility follows the product data.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MelteBex.Components.AboutBox.Contracts;

namespace MelteBex.Components.AboutBox;

/// <summary>Dialog showing the name and version of a product's assembly.</summary>
public class AboutBox : Form
{
    private readonly Assembly _assembly;
    private readonly Label _productLabel = new() { AutoSize = true, Location = new Point(80, 20) };
    private readonly Label _versionLabel = new() { AutoSize = true, Location = new Point(80, 50) };
    // The maker's icon is a blank placeholder.
    private readonly PictureBox _icon = new() { Size = new Size(48, 48), Location = new Point(16, 16) };

    public AboutBox(Assembly assembly)
    {
        _assembly = assembly;
        Text = "About";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(360, 130);
        // Because the button carries DialogResult.OK, pressing it closes the dialog with OK
        // without any click handler.
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, 90) };
        // Enter and Escape both press OK.
        AcceptButton = CancelButton = ok;
        Controls.AddRange(new Control[] { _icon, _productLabel, _versionLabel, ok });
    }

    /// <summary>What is shown of the product; read when the dialog opens.</summary>
    public ProductData ProductData { get; } = new();

    protected override void OnLoad(EventArgs e)
    {
        var name = ProductData.ProductName;
        if (string.IsNullOrEmpty(name))
            name = _assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? _assembly.GetName().Name;
        _productLabel.Text = name;
        _versionLabel.Text = $"Version {_assembly.GetName().Version}";
        _icon.Visible = ProductData.ShowMelteBexButtonIcon;
        base.OnLoad(e);
    }
}
