/*
 * Base for named, comparable entities. The constructor can check the display name against thirteen
 * forbidden substrings read from TextResources, and comparisons order by that name ignoring case.
 */
namespace Geometry
{
    using System;

    public abstract class NamedComponent : NamedEntity, IComparable, IComparable<NamedComponent>
    {
        protected bool isReserved;
        private string name;
        private static readonly string[] invalidCharacters;

        static NamedComponent()
        {
            // Each substring is fetched from the string table once, when the type is first used.
            string[] characters = new string[13];
            characters[0] = TextResources.GetText(0x163);
            characters[1] = TextResources.GetText(0x166);
            characters[2] = TextResources.GetText(0x169);
            characters[3] = TextResources.GetText(0x16c);
            characters[4] = TextResources.GetText(0x16f);
            characters[5] = TextResources.GetText(370);
            characters[6] = TextResources.GetText(0x175);
            characters[7] = TextResources.GetText(0x8b);
            characters[8] = TextResources.GetText(0x178);
            characters[9] = TextResources.GetText(0x17b);
            characters[10] = TextResources.GetText(0x17e);
            characters[11] = TextResources.GetText(0x181);
            characters[12] = TextResources.GetText(0x184);
            invalidCharacters = characters;
        }

        protected NamedComponent(string name, string codeName, bool checkName) : base(codeName)
        {
            // With checkName false, the name is stored without any check; ResourceBundle uses this
            // for its built-in Primary and Secondary bundles.
            if (checkName)
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException(TextResources.GetText(0xb8));
                }
                foreach (string invalid in invalidCharacters)
                {
                    if (name.Contains(invalid))
                    {
                        throw new ArgumentException(TextResources.GetText(0xc1));
                    }
                }
            }
            this.name = name;
            this.isReserved = false;
        }

        public int CompareTo(object other)
        {
            // Objects of different runtime types compare as 0, that is, as equal, instead of being
            // ordered.
            if (base.GetType() != other.GetType())
            {
                return 0;
            }
            // Uses the invariant culture and ignores case, so "Layer" and "LAYER" compare as 0.
            return string.Compare(this.Name, ((NamedComponent) other).Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public int CompareTo(NamedComponent other)
        {
            if (base.GetType() != other.GetType())
            {
                return 0;
            }
            return string.Compare(this.Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public string Name
        {
            get { return this.name; }
            // The internal setter skips the constructor's null, empty and substring checks.
            internal set { this.name = value; }
        }

        public bool IsReserved
        {
            get { return this.isReserved; }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
