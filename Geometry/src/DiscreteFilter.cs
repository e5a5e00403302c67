/*
 * Defines a named pattern as a list of signed lengths, with factory properties for built-in
 * patterns and a loader that reads one pattern by name from a text file. Each factory call and
 * each successful load builds a fresh instance, so callers can change the returned Segments list
 * freely. Reservation is decided in the constructors by comparing the name against three resource
 * strings. These are the same strings the ByLayer, ByBlock and Continuous factories pass in.
 * TotalMagnitude reads Segments to give the summed length of the pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Geometry
{
    public sealed class DiscreteFilter : NamedComponent
    {


        private string description;

        private List<double> segments;

        /// <summary>
        /// Expression-bodied, so every read constructs a new object, and two reads of ByLayer never
        /// share state.
        /// </summary>
        public static DiscreteFilter ByLayer => new DiscreteFilter(TextResources.GetText(124));

        public static DiscreteFilter ByBlock => new DiscreteFilter(TextResources.GetText(109));

        public static DiscreteFilter Continuous => new DiscreteFilter(TextResources.GetText(11484), TextResources.GetText(11505));

        public static DiscreteFilter Center
        {
            get
            {
                DiscreteFilter result = new DiscreteFilter(TextResources.GetText(11526))
                {
                    Description = TextResources.GetText(11539)
                };
                // Absolute values sum to 1.25 + 0.25 + 0.25 + 0.25 = 2.0, which is what
                // TotalMagnitude returns for this pattern.
                result.Segments.AddRange(new double[]
                {
            1.25,
            -0.25,
            0.25,
            -0.25
                });
                return result;
            }
        }

        public static DiscreteFilter DashDot
        {
            get
            {
                DiscreteFilter result = new DiscreteFilter(TextResources.GetText(11634))
                {
                    Description = TextResources.GetText(11649)
                };
                // The zero-length entry still counts as an element; TotalMagnitude gives 0.5 +
                // 0.25 + 0 + 0.25 = 1.0.
                result.Segments.AddRange(new double[]
                {
            0.5,
            -0.25,
            0.0,
            -0.25
                });
                return result;
            }
        }

        public static DiscreteFilter Dashed
        {
            get
            {
                DiscreteFilter result = new DiscreteFilter(TextResources.GetText(11744))
                {
                    Description = TextResources.GetText(11757)
                };
                result.Segments.AddRange(new double[]
                {
            0.5,
            -0.25
                });
                return result;
            }
        }

        public static DiscreteFilter Dot
        {
            get
            {
                DiscreteFilter result = new DiscreteFilter(TextResources.GetText(11854))
                {
                    Description = TextResources.GetText(11861)
                };
                result.Segments.AddRange(new double[]
                {
            0.0,
            -0.25
                });
                return result;
            }
        }

        public string Description
        {
            get => description;
            set => description = value;
        }

        public List<double> Segments
        {
            get => segments;
            // Null is refused with a NullReferenceException, so TotalMagnitude and LoadFilter can
            // enumerate the list without a null check.
            set => segments = value ?? throw new NullReferenceException(TextResources.GetText(1));
        }

        public DiscreteFilter(string name, string description)
            : base(name, TextResources.GetText(1622), true)
        {
            // True only for the three names used by ByLayer, ByBlock and Continuous, compared
            // case-insensitively; Center, DashDot, Dashed and Dot end up unreserved.
            isReserved = name.Equals(TextResources.GetText(124), StringComparison.OrdinalIgnoreCase) || (name.Equals(TextResources.GetText(109), StringComparison.OrdinalIgnoreCase) || name.Equals(TextResources.GetText(11484), StringComparison.OrdinalIgnoreCase));
            this.description = description;
            segments = new List<double>();
        }

        public DiscreteFilter(string name)
            : base(name, TextResources.GetText(1622), true)
        {
            isReserved = name.Equals(TextResources.GetText(124), StringComparison.OrdinalIgnoreCase) || (name.Equals(TextResources.GetText(109), StringComparison.OrdinalIgnoreCase) || name.Equals(TextResources.GetText(11484), StringComparison.OrdinalIgnoreCase));
            description = null;
            segments = new List<double>();
        }

        /// <summary>
        /// Sums absolute values so signs don't cancel: { 0.5, -0.25 } gives 0.75, not 0.25. An
        /// empty list gives 0.
        /// </summary>
        public double TotalMagnitude()
        {
            double total = 0.0;
            using (List<double>.Enumerator enumerator = segments.GetEnumerator())
            {
                double segment;
                while (enumerator.MoveNext())
                {
                    segment = enumerator.Current;
                    total += Math.Abs(segment);
                }
            }
            return total;
        }



        /// <summary>
        /// Returns the first matching pattern, or null when no header in the file carries that
        /// name.
        /// </summary>
        public static DiscreteFilter LoadFilter(string fileName, string filterName)
        {
            DiscreteFilter result = null;
            StreamReader streamReader;
            try
            {
                streamReader = new StreamReader(File.OpenRead(fileName), detectEncodingFromByteOrderMarks: true);
            }
            catch (Exception)
            {
                // Any failure opening the file, whatever its cause, is rethrown as a bare
                // FileNotFoundException.
                throw new System.IO.FileNotFoundException();
            }
            while (!streamReader.EndOfStream)
            {
                string line = streamReader.ReadLine();
                if (line == null)
                {
                    throw new System.IO.FileNotFoundException();
                }
                // Lines starting with resource string 139 are skipped, only lines starting with
                // resource string 376 are treated as headers, and everything else is ignored.
                if (!line.StartsWith(TextResources.GetText(139)))
                {
                    if (line.StartsWith(TextResources.GetText(376)))
                    {
                        int commaIndex = line.IndexOf(',');
                        // The name runs from the second character up to the first comma, dropping
                        // the first character. The description is all text after that comma,
                        // trimmed.
                        string name = line.Substring(1, commaIndex - 1);
                        string description = line.Substring(commaIndex + 1, line.Length - commaIndex - 1);
                        description = description.Trim();
                        // Matching ignores case, so any casing of filterName finds the same
                        // header.
                        if (name.Equals(filterName, StringComparison.OrdinalIgnoreCase))
                        {
                            // The segment values are expected on the line directly after the
                            // header; end of file here also raises FileNotFoundException.
                            line = streamReader.ReadLine();
                            if (line == null)
                            {
                                throw new System.IO.FileNotFoundException();
                            }
                            result = new DiscreteFilter(name, description);
                            string[] values = line.Split(',');
                            for (int i = 1; i < values.Length; i++)
                            {
                                result.segments.Add(Convert.ToDouble(values[i]));
                            }
                            // Stops at the first match, so later headers with the same name are
                            // never read.
                            break;
                        }
                    }
                }
            }
            streamReader.Close();
            return result;
        }
    }
}
