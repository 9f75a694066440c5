/*
 * Runs one Tetris game as a shared state. Enter clears the settled-cell grid and brings in a
 * piece. Each Execute moves, turns and drops that piece through TryPlace, which keeps a placement
 * only if Fits finds every cell inside the well and empty. A piece that cannot drop goes to
 * Settle, which writes it into the grid, removes full rows and then ends the game or brings in the
 * next piece. Show redraws the owner's cell sprites, and once End starts the countdown, Execute
 * only counts down.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Pattern;

namespace GameJamA.Tetris
{
    /// <summary>
    /// Pieces fall into the well one at a time; four cleared rows win, a piece that has no room
    /// where it enters loses.
    /// </summary>
    public class CStatePlay : CState<Tetris>
    {
        /// <summary>
        /// One shared instance holds the board, so Enter must run before Execute to allocate
        /// m_Settled and pick a piece.
        /// </summary>
        public static readonly CStatePlay Instance = new CStatePlay();

        private const int Columns = CStateLoad.Columns;
        private const int Rows = CStateLoad.Rows;
        private const float FallInterval = 0.5f;
        private const float FastFallInterval = 0.05f;
        private const int RowsToWin = 4;

        // The seven tetrominoes (I, O, T, S, Z, J, L) as cells around the one they turn about.
        private static readonly Point[][] s_Pieces =
        {
            new[] { new Point(-1, 0), new Point(0, 0), new Point(1, 0), new Point(2, 0) },
            new[] { new Point(0, 0), new Point(1, 0), new Point(0, 1), new Point(1, 1) },
            new[] { new Point(-1, 0), new Point(0, 0), new Point(1, 0), new Point(0, 1) },
            new[] { new Point(0, 0), new Point(1, 0), new Point(-1, 1), new Point(0, 1) },
            new[] { new Point(-1, 0), new Point(0, 0), new Point(0, 1), new Point(1, 1) },
            new[] { new Point(-1, 0), new Point(0, 0), new Point(1, 0), new Point(1, 1) },
            new[] { new Point(-1, 0), new Point(0, 0), new Point(1, 0), new Point(-1, 1) },
        };
        /// <summary>
        /// Index of the O piece in s_Pieces, which Execute skips when turning.
        /// </summary>
        private const int Square = 1;

        /// <summary>
        /// Indexed [column, row], with row 0 at the top where pieces enter; true marks a filled
        /// cell.
        /// </summary>
        private bool[,] m_Settled;
        /// <summary>
        /// Offsets from m_Position, either an entry of s_Pieces or a turned copy; the arrays are
        /// never changed in place.
        /// </summary>
        private Point[] m_Piece;
        private int m_iShape;
        private Point m_Position;
        private float m_fFallTimer;
        private int m_iCleared;
        /// <summary>
        /// Above zero only after End; while it is, play is frozen and the falling piece is not
        /// drawn.
        /// </summary>
        private float m_fQuitTimer;

        public override void Enter(Tetris owner)
        {
            m_Settled = new bool[Columns, Rows];
            m_iCleared = 0;
            m_fQuitTimer = 0;
            NewPiece(owner);
            Show(owner);
        }

        private void NewPiece(Tetris owner)
        {
            // The random value is scaled by the number of pieces and truncated to an index.
            m_iShape = (int)(Engine.Helper.MathHelper.RandFloat() * s_Pieces.Length);
            m_Piece = s_Pieces[m_iShape];
            m_Position = new Point(Columns / 2 - 1, 0);
            m_fFallTimer = 0;
            // A blocked entry spot means the stack has reached the top, so the loss is decided
            // here.
            if (!Fits(m_Piece, m_Position))
            {
                End(owner, "Textures/Failure");
            }
        }

        private bool Fits(Point[] piece, Point position)
        {
            foreach (Point cell in piece)
            {
                int x = position.X + cell.X, y = position.Y + cell.Y;
                // The bounds are checked first and || stops early, so an off-grid cell returns
                // false before m_Settled is read.
                if (x < 0 || x >= Columns || y < 0 || y >= Rows || m_Settled[x, y])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves or turns the piece only where it fits.
        /// </summary>
        private bool TryPlace(Point[] piece, Point position)
        {
            if (!Fits(piece, position))
            {
                return false;
            }
            // Only a placement that passed Fits is stored, so the falling piece always lies inside
            // the well and clear of settled cells.
            m_Piece = piece;
            m_Position = position;
            return true;
        }

        public override void Execute(Tetris owner, float fElapsedTime)
        {
            if (m_fQuitTimer > 0)
            {
                // owner.Quit turns true on the frame the countdown reaches zero.
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            // Down is true only in the frame the key went down, so holding Left moves one column,
            // not one per frame.
            if (Engine.Input.Input.Down(Keys.Left))
            {
                TryPlace(m_Piece, m_Position - new Point(1, 0));
            }
            if (Engine.Input.Input.Down(Keys.Right))
            {
                TryPlace(m_Piece, m_Position + new Point(1, 0));
            }
            // Turns clockwise on the screen; the square looks the same every way round.
            if (Engine.Input.Input.Down(Keys.Up) && m_iShape != Square)
            {
                // Mapping (x, y) to (-y, x) with y growing downward turns right into below: (1, 0)
                // becomes (0, 1). The turned copy is dropped if it does not fit.
                TryPlace(m_Piece.Select(cell => new Point(-cell.Y, cell.X)).ToArray(), m_Position);
            }

            m_fFallTimer += fElapsedTime;
            // IsDown holds for as long as the key is held, so Down gives one row per 0.05 s
            // instead of 0.5 s. The timer is reset rather than reduced, so any leftover time is
            // dropped.
            if (m_fFallTimer >= (Engine.Input.Input.IsDown(Keys.Down) ? FastFallInterval : FallInterval))
            {
                m_fFallTimer = 0;
                if (!TryPlace(m_Piece, m_Position + new Point(0, 1)))
                {
                    Settle(owner);
                }
            }
            Show(owner);
        }

        private void Settle(Tetris owner)
        {
            foreach (Point cell in m_Piece)
            {
                // In range, because the piece was only ever placed after Fits.
                m_Settled[m_Position.X + cell.X, m_Position.Y + cell.Y] = true;
            }

            for (int y = Rows - 1; y >= 0; --y)
            {
                if (Enumerable.Range(0, Columns).All(x => m_Settled[x, y]))
                {
                    // The rows above drop by one, and this row is looked at again.
                    for (int above = y; above > 0; --above)
                    {
                        for (int x = 0; x < Columns; ++x)
                        {
                            // Each row takes the one above it: for a full row 5, row 5 gets row 4,
                            // and so on until row 1 gets row 0.
                            m_Settled[x, above] = m_Settled[x, above - 1];
                        }
                    }
                    for (int x = 0; x < Columns; ++x)
                    {
                        // Row 0 has nothing above it, so it is emptied.
                        m_Settled[x, 0] = false;
                    }
                    ++m_iCleared;
                    ++y;
                }
            }

            // Every row cleared by one piece counts toward the four.
            if (m_iCleared >= RowsToWin)
            {
                End(owner, "Textures/Success");
            }
            else
            {
                NewPiece(owner);
            }
        }

        private void Show(Tetris owner)
        {
            for (int x = 0; x < Columns; ++x)
            {
                for (int y = 0; y < Rows; ++y)
                {
                    owner.m_Cells[x, y].Visible = m_Settled[x, y];
                }
            }
            // After End the piece is not drawn: on a loss it overlaps settled cells, and on a win
            // it is already in the grid.
            if (m_fQuitTimer <= 0)
            {
                foreach (Point cell in m_Piece)
                {
                    owner.m_Cells[m_Position.X + cell.X, m_Position.Y + cell.Y].Visible = true;
                }
            }
        }

        private void End(Tetris owner, string note)
        {
            owner.m_FinalNote.SetTexture(note);
            // About 180 frames at 60 per second while the note shows.
            m_fQuitTimer = 3.0f;
        }
    }
}
