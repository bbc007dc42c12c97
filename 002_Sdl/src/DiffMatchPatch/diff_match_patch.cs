/*
 * Defines the diff record: an operation kind plus the text it covers, with value equality on both
 * fields. An ordered list of these turns one text into another, and btnApply_Click replays such a
 * list run by run.
 */
using System;
using System.Collections.Generic;

namespace DiffMatchPatch
{
    /// <summary>
    /// The data structure representing a diff is a List of Diff objects:
    /// {Diff(Operation.DELETE, "Hello"), Diff(Operation.INSERT, "Goodbye"),
    ///  Diff(Operation.EQUAL, " world.")}
    /// which means: delete "Hello", add "Goodbye" and keep " world."
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Member order fixes their numeric values, which GetHashCode mixes in.
        /// </summary>
        DELETE, INSERT, EQUAL
    }

    /// <summary>
    /// Class representing one diff operation.
    /// </summary>
    public class Diff
    {
        /// <summary>
        /// One of: INSERT, DELETE or EQUAL.
        /// </summary>
        public Operation operation;
        /// <summary>
        /// The text associated with this diff operation.
        /// </summary>
        public String text;

        /// <summary>
        /// Constructor.  Initializes the diff with the provided values.
        /// </summary>
        /// <param name="operation">One of INSERT, DELETE or EQUAL.</param>
        /// <param name="text">The text being applied.</param>
        public Diff(Operation operation, String text)
        {
            // Construct a diff with the specified operation and text.
            this.operation = operation;
            this.text = text;
        }

        /// <summary>
        /// Display a human-readable version of this Diff.
        /// </summary>
        /// <returns>text version.</returns>
        public override string ToString()
        {
            // Line feeds are swapped for a visible character so the output stays on one line; text
            // must be non-null here and in GetHashCode.
            string prettyText = this.text.Replace('\n', '\u00b6');
            return "Diff(" + this.operation + ",\"" + prettyText + "\")";
        }

        /// <summary>
        /// Is this Diff equivalent to another Diff?
        /// </summary>
        /// <param name="obj">Another Diff to compare against.</param>
        /// <returns>true or false.</returns>
        public override bool Equals(Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                // A null or non-Diff argument is simply unequal, and no exception is thrown.
                return false;
            }

            // If parameter cannot be cast to Diff return false.
            if (!(obj is Diff))
            {
                return false;
            }

            // Return true if the fields match.
            var p = (Diff)obj;
            // String == compares by value, so two separately built diffs with the same kind and
            // text are equal.
            return p.operation == this.operation && p.text == this.text;
        }

        /// <summary>
        /// Is this Diff equivalent to another Diff?
        /// </summary>
        /// <param name="obj">Another Diff to compare against.</param>
        /// <returns>true or false.</returns>
        public bool Equals(Diff obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // Return true if the fields match.
            return obj.operation == this.operation && obj.text == this.text;
        }

        /// <summary>
        /// Hash code for this object.
        /// </summary>
        /// <returns>hash code.</returns>
        public override int GetHashCode()
        {
            // XOR of the text and operation hashes; diffs that are equal under Equals share both
            // fields, so they always hash alike, which lets Diff serve as a dictionary key.
            int hash = this.text.GetHashCode() ^ this.operation.GetHashCode();
            return hash;
        }
    }
}
