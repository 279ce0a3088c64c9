using System;
using System.Windows.Forms;

/// <summary>
/// A text box for signed decimal numbers in which the Up and Down keys step the digit to the left
/// of the caret.
/// </summary>
class CNumericEdit : TextBox
{
    public CNumericEdit()
        : base()
    {
        ImeMode = ImeMode.Off;
        this.Text = "0";
        this.MaxLength = 10;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        long lAdd = 0;
        long lValue = 0;

        int nLength = this.Text.Length;
        int nPosition = this.SelectionStart;
        int nSelect = this.SelectionLength;

        string strOld = this.Text;
        string strBuff = this.Text;

        bool bReturn = false;

        int nIndex = 0;
        int nDecimals = 0;

        if (e.KeyValue == (int)Keys.Up)
        {
            lAdd = 1;
        }
        else if(e.KeyValue == (int)Keys.Down)
        {
            lAdd = -1;
        }
        else
        {
            return;
        }
        e.Handled = true;

        if (strBuff.Contains(".") == true)
        {
            bReturn = true;
            nIndex = strBuff.IndexOf(".");
            nDecimals = strBuff.Length - nIndex - 1;
            strBuff = strBuff.Replace(".", "");
        }

        // The step is applied only when the caret or selection end is inside the text or the text
        // is empty. A caret just after a leading minus sign changes nothing.
        if (((nPosition + nSelect != 0) && (nPosition + nSelect <= nLength)) || nLength == 0)
        {
            if ((nPosition + nSelect != 1) || strBuff.Length == 0 || strBuff[0] != '-')
            {
                // The power of ten comes from the distance between the selection end and the end
                // of the text. With "1234" and the caret after "2", the step is 100. A removed
                // decimal point to the right of the caret is not counted.
                lAdd *= (long)(Math.Pow(10, (double)(nLength - (nPosition + nSelect)
                    - ((bReturn && nLength - (nPosition + nSelect) > nDecimals) ? 1 : 0))));
                if (strBuff != string.Empty && strBuff != "-")
                {
                    lValue = long.Parse(strBuff) + lAdd;
                }
                else
                {
                    lValue += lAdd;
                }

                // Keeps a zero before the decimals, so "0.5" plus 0.1 gives "06", not "6".
                strBuff = lValue.ToString(new string('0', nDecimals + 1));
            }
            else
            {
                return;
            }
        }

        this.Text = strBuff;
        if (bReturn == true)
        {
            // The decimal point goes back with the same number of digits after it, so a carry
            // or a shorter result keeps the value's scale.
            this.Text = this.Text.Insert(this.Text.Length - nDecimals, ".");
        }

        // Keeps the caret at the same distance from the end of the text when the length changes.
        nPosition = Math.Max(0, nPosition + this.Text.Length - nLength);

        if (this.Text.Length <= this.MaxLength)
        {
            this.SelectionStart = nPosition;
        }
        else
        {
            // A result longer than MaxLength is discarded and the old text restored.
            nPosition -= this.Text.Length - this.MaxLength;
            this.Text = strOld;
            this.SelectionStart = nPosition;
        }

        this.SelectionLength = nSelect;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        base.OnKeyPress(e);
        if (!char.IsDigit(e.KeyChar) &&
            !char.IsControl(e.KeyChar) &&
            e.KeyChar != '-' &&
            e.KeyChar != '.')
        {
            e.Handled = true;
            return;
        }

        if(e.KeyChar == '.' &&
            this.Text.Contains(".") == true)
        {
            e.Handled = true;
            return;
        }
    }

    /// <summary>
    /// Strips every character except digits, a leading minus sign and the first decimal point,
    /// moving the caret back once for each character removed. Setting Text raises this handler
    /// again, but the filtered text no longer changes.
    /// </summary>
    protected override void OnTextChanged(EventArgs e)
    {
        string buff = this.Text;
        string res = "";
        int in_numcount = 0;

        for (int i = 0; i < buff.Length; i++)
        {
            if (char.IsDigit(buff[i]) == true)
            {
                res += buff[i];
            }
            else if (i == 0 && buff[i] == '-')
            {
                res += buff[i];
            }
            else if(in_numcount == 0 && buff[i] == '.')
            {
                res += buff[i];
                ++in_numcount;
            }
            else
            {
                --this.SelectionStart;
            }
        }
        // Setting Text puts the caret at the start, so the corrected position is set again.
        int nCaret = this.SelectionStart;
        this.Text = res;
        this.SelectionStart = nCaret;
        base.OnTextChanged(e);
    }
    protected override void OnLostFocus(EventArgs e)
    {
        // Trims leading zeros, keeping one before a leading point. The trailing zeros and point
        // are trimmed only when a point is present, so an integer such as "100" keeps its zeros.
        this.Text = this.Text.TrimStart('0');
        if (this.Text.StartsWith("."))
        {
            this.Text = "0" + this.Text;
        }
        if(this.Text.Contains(".") == true)
        {
            this.Text = this.Text.TrimEnd('0');
            this.Text = this.Text.TrimEnd('.');
        }
        if (this.Text == string.Empty || this.Text == "-")
        {
            this.Text = "0";
        }
        base.OnLostFocus(e);
    }
}
