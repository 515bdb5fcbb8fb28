/*
 * Keeps a growable list of non-null strings and treats it as a flag that is on while the list is
 * non-empty. Add, Rem and Clear update the list, fire FnActivate on the empty-to-non-empty change
 * and FnDeactivate on the reverse, passing this Flagger, and return it for chaining.
 */
using System;
namespace XX
{
    public class Flagger
    {
        public bool isActive()
        {
            return this.str_i > 0;
        }

        public Flagger(FnFlaggerCall _FnActivate = null, FnFlaggerCall _FnDeactivate = null)
        {
            this.Astr = new string[16];
            this.FnActivate = _FnActivate;
            this.FnDeactivate = _FnDeactivate;
        }

        public Flagger Add(string str)
        {
            if (str != null && X.isin<string>(this.Astr, str) == -1)
            {
                bool was_active = this.isActive();
                // When full, the array grows by 16: with 16 strings stored, it becomes 32 long.
                if (this.str_i >= this.Astr.Length)
                {
                    Array.Resize<string>(ref this.Astr, this.str_i + 16);
                }
                this.Astr[this.str_i++] = str;
                // was_active is read before the insert, so only an Add that takes str_i from 0 to
                // 1 fires FnActivate.
                if (!was_active && this.FnActivate != null)
                {
                    this.FnActivate(this);
                }
            }
            return this;
        }

        public Flagger Clear()
        {
            bool was_active = this.isActive();
            this.Astr = new string[16];
            this.str_i = 0;
            if (was_active && this.FnDeactivate != null)
            {
                this.FnDeactivate(this);
            }
            return this;
        }

        public Flagger Rem(string str)
        {
            if (str == null)
            {
                return this;
            }
            int index = X.isin<string>(this.Astr, str);
            if (index != -1)
            {
                X.shiftEmpty<string>(this.Astr, 1, index);
                // Removing the last entry takes str_i from 1 to 0, which is what fires
                // FnDeactivate below.
                this.str_i--;
                if (!this.isActive() && this.FnDeactivate != null)
                {
                    this.FnDeactivate(this);
                }
            }
            return this;
        }
        
            private string[] Astr;

        private int str_i;

        public FnFlaggerCall FnActivate;

        public FnFlaggerCall FnDeactivate;
    }
}
