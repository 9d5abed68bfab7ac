/*
 * Wraps MessageBox with a fixed Vietnamese caption and icon for each kind of message. Every call
 * goes through Show, which uses the active form as the owner when none is given. Confirm turns the
 * Yes/No answer into a bool.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Message boxes shown to the user: plain MessageBox with a Vietnamese caption, owned by the
/// active form.
/// </summary>
public static class MsgBoxAdv
{
    public const string MESS_ChungTuLocked = "Chứng từ đã in (đã khóa). Không thể chỉnh sửa hoặc xóa.";

    public static void Warning(string message)
    {
        Show(message, "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public static void Information(string message)
    {
        Show(message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public static void Error(string message)
    {
        Show(message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void Error(string message, Exception ex)
    {
        Show(WithException(message, ex), "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static bool Confirm(string message)
    {
        return Show(message, "Xác nhận", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    internal static string WithException(string message, Exception ex)
    {
        if (ex == null)
        {
            return message;
        }
        // For example, the message "Không lưu được" with an InvalidOperationException whose
        // message is "x" gives the message, a blank line, then "InvalidOperationException: x". No
        // stack trace or inner exception is added.
        return message + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
    }

    internal static DialogResult Show(string message, string caption, MessageBoxButtons buttons,
        MessageBoxIcon icon, IWin32Window owner = null)
    {
        if (owner == null)
        {
            // ActiveForm is null when no form of the application is active; the box is then shown
            // without an owner.
            owner = Form.ActiveForm;
        }
        if (owner == null)
        {
            return MessageBox.Show(message, caption, buttons, icon);
        }
        return MessageBox.Show(owner, message, caption, buttons, icon);
    }
}
