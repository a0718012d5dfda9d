/*
 * Wraps a StringBuilder so text can be built with + and converted to and from string implicitly: a
 * string becomes a new builder, each + appends in place, and converting back calls ToString on the
 * builder.
 */
using System.Text;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class StringPlus
{
    protected StringBuilder Builder;

    public StringPlus()
    {
        this.Builder = new StringBuilder();
    }

    public static implicit operator StringPlus(string value)
    {
        StringPlus plus = new StringPlus();
        plus.Builder.Append(value);
        return plus;
    }

    public static StringPlus operator +(StringPlus self, string value)
    {
        // Appends to self and returns that same instance, so every variable referring to it sees
        // the added text.
        self.Builder.Append(value);
        return self;

    }

    public static StringPlus operator +(StringPlus self, object value)
    {
        self.Builder.Append(value);
        return self;

    }

    public static implicit operator string(StringPlus value)
    {
        return value.ToString();
    }

    public override string ToString()
    {
        return this.Builder.ToString();
    }
}
