/*
 * Builds the tone lists that PlayTonesRequest sends, from short note tables. Each note holds a
 * base frequency for octave 4, an octave and a length in beats. GetFreq shifts the frequency by
 * whole octaves, and ConvertNotesToTones multiplies the beat count by a per-song millisecond
 * length. Every public property builds a new list on each read, so a caller can change what it
 * gets without affecting later reads.
 */
using System.Collections.Generic;

namespace Fabric.JobClock.Commanding
{
    static class Music
    {
        #region Notes
        /// <summary>
        /// Base frequencies in Hz for octave 4. A lowercase name holds the semitone above the
        /// uppercase note of the same letter (466.16 above 440), and r, at zero, marks a rest.
        /// </summary>
        static double A = 440;
        static double a = 466.16;
        static double B = 493.88;
        static double C = 261.63;
        static double c = 277.18;
        static double D = 293.66;
        static double d = 311.13;
        static double E = 329.63;
        static double F = 349.23;
        static double f = 369.99;
        static double G = 392;
        static double g = 415.30;
        static double r = 0;
        #endregion

        #region Note helper functions
        /// <summary>
        /// One entry of a melody: Class is a base frequency from the table above, Octave shifts it,
        /// and Duration counts beats. The private constructor leaves Create and Rest as the only
        /// ways to build one.
        /// </summary>
        private class Note
        {
            public double Class { get; set; }
            public int Octave { get; set; }
            public int Duration { get; set; }

            private Note()
            {
            }

            /// <summary>
            /// A one-beat silence at frequency zero, which GetFreq passes through unchanged
            /// whatever the octave.
            /// </summary>
            public static Note Rest
            {
                get
                {
                    return new Note()
                    {
                        Class = r,
                        Octave = 0,
                        Duration = 1
                    };
                }
            }

            public static Note Create(double cls, int octave, int duration)
            {
                return new Note()
                {
                    Class = cls,
                    Octave = octave,
                    Duration = duration
                };
            }
        }

        private const double BADNOTE = -1;
        private const double REST = 0;
        /// <summary>
        /// Milliseconds per beat for the FunkyTown melody.
        /// </summary>
        private const int EIGHTH = 250;

        /// <summary>
        /// Gets the value in Hertz based off the note class and octave.
        /// </summary>
        /// <param name="freq">The primitive frequency.</param>
        /// <param name="octave">The octave.</param>
        /// <returns>The frequency.</returns>
        private static int GetFreq(double freq, int octave)
        {
            // Each octave above 4 doubles the frequency and each octave below halves it, then the
            // result is truncated to whole Hz. For example, A at octave 6 gives 440 * 2 * 2 =
            // 1760, and C at octave 5 gives 523.26, returned as 523.
            if (octave - 4 > 0 && freq != REST)
            {
                // If octave is higher than normal (4), move up
                for (int i = octave - 4; i > 0; i--)
                {
                    freq = freq * 2;
                }
            }
            // Rests are skipped in both branches, so a zero frequency stays zero.
            if (octave - 4 < 0 && freq != REST)
            {
                // If octave is lower than normal (4), move down
                for (int i = octave - 4; i < 0; i++)
                {
                    freq = freq / 2;
                }
            }
            return (int)freq;
        }

        /// <summary>
        /// Maps each note to a Tone, keeping their order, with Duration = beats * durationMs; a
        /// two-beat note at 250 ms would last 500 ms.
        /// </summary>
        private static List<Tone> ConvertNotesToTones(int durationMs, List<Note> notes)
        {
            var tones = new List<Tone>();

            foreach (var note in notes)
            {
                tones.Add(new Tone()
                {
                    Frequency = GetFreq(note.Class, note.Octave),
                    Duration = note.Duration * durationMs
                });
            }

            return tones;
        }
        #endregion
        /// <summary>
        /// Two 100 ms tones, 1760 Hz and then 880 Hz: A at octaves 6 and 5.
        /// </summary>
        public static List<Tone> DefaultTones
        {
            get
            {
                return ConvertNotesToTones(100,
                                           new List<Note>() {
                                               Note.Create(A, 6, 1),
                                               Note.Create(A, 5, 1)
                                           });
            }
        }

        /// <summary>
        /// Twelve 200 ms tones, one for each table entry at octave 5 in the listed order, for
        /// example A at 880 Hz and C at 523 Hz.
        /// </summary>
        public static List<Tone> AllTones
        {
            get
            {
                return ConvertNotesToTones(200,
                                           new List<Note>() {
                                               Note.Create(A, 5, 1),
                                               Note.Create(a, 5, 1),
                                               Note.Create(B, 5, 1),
                                               Note.Create(C, 5, 1),
                                               Note.Create(c, 5, 1),
                                               Note.Create(D, 5, 1),
                                               Note.Create(d, 5, 1),
                                               Note.Create(E, 5, 1),
                                               Note.Create(F, 5, 1),
                                               Note.Create(f, 5, 1),
                                               Note.Create(G, 5, 1),
                                               Note.Create(g, 5, 1)
                                           });
            }
        }

        /// <summary>
        /// Thirteen 250 ms steps, three of which are rests sent as 0 Hz. The single octave-4 a
        /// comes out at 466 Hz, and each octave-5 C at 523 Hz.
        /// </summary>
        public static List<Tone> FunkyTownTones
        {
            get
            {
                return ConvertNotesToTones(EIGHTH,
                                           new List<Note>() {
                                                Note.Create(C, 5, 1),
                                                Note.Create(C, 5, 1),
                                                Note.Create(a, 4, 1),
                                                Note.Create(C, 5, 1),
                                                Note.Rest,
                                                Note.Create(G, 4, 1),
                                                Note.Rest,
                                                Note.Create(G, 4, 1),
                                                Note.Create(C, 5, 1),
                                                Note.Create(F, 5, 1),
                                                Note.Create(E, 5, 1),
                                                Note.Create(C, 5, 1),
                                                Note.Rest
                                           });
            }
        }
    }
}
