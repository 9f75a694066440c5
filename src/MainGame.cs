using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Engine.Input;
using Engine.Event;
using Engine.Rendering;
using Engine.Resource;
using Engine.Sound;
using Engine.Globals;
using Engine.Helper;


namespace GameJamA
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class MainGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Stays null when Game.Instance returns null; Update and UnloadContent then skip the game
        /// and only run the engine subsystems.
        /// </summary>
        BaseGame m_Game;

        public MainGame()
        {
            //Initiate the timer so the game can be somewhat pseudo randomized
            Engine.Helper.MathHelper.SeedTimer();

            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 768;


            // The back buffer size set above only takes effect once ApplyChanges is called.
            graphics.ApplyChanges();
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            IsMouseVisible = true;


            //  Initiate the content manager to be the basic rendering types

            Globals.ContentManager = Content;
            // Globals must be set before the managers below start, since they load their files
            // through it, and it receives the client size from the window.
            Globals.Init("Content/Config/Config.xml", this.Window.ClientBounds.Width, this.Window.ClientBounds.Height);
            Engine.Input.Input.Init(this.Window);

            CRenderInfo RenderInfo = new CRenderInfo();
            RenderInfo.SpriteBatch = spriteBatch;
            RenderInfo.GraphicsDevice = GraphicsDevice;

            //  Initiate the rendering manager to the curent rendering technique type
            CRenderingManager.Instance.Init(RenderInfo);

            //  Initiate the resource manager
            CResourceManager.Instance.Init();
            CSoundManager.Instance.Init(@"Config/SoundManager.xml");

            // Initiate the game state....
            //  Load the game config xml file
            System.Xml.XmlDocument pDocument = new System.Xml.XmlDocument();
            // With no resolver the document loads without fetching external references such as a
            // DTD.
            pDocument.XmlResolver = null;
            pDocument.Load(Globals.GetResourcePath("Config/GameConfig.xml"));
            Game.Load(pDocument);

            // The game is started last so all subsystems are ready before its Init runs.
            m_Game = Game.Instance;
            if(m_Game != null)
            {
                m_Game.Init();
            }
            
        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // At this point we want to do all the cleanup...
            
            if(m_Game != null)
            {
                m_Game.Destroy();
                m_Game = null;
            }

            // Subsystems shut down only after the game is destroyed, so Destroy can still use
            // sound, events, rendering and resources.
            CSoundManager.Instance.Shutdown();
            CEventSystem.Instance.Shutdown();
            CRenderingManager.Instance.Shutdown();
            CResourceManager.Instance.Shutdown();

            
            // Globals is cleared last because it was set up first and the managers may read it
            // during their shutdown.
            Globals.Clear();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            // XBOX controller code
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Seconds since the last update as a float, e.g. 0.0167 at 60 frames per second,
            // shared by every subsystem this frame.
            float fElapsedTime = (float)(gameTime.ElapsedGameTime.TotalSeconds);
            // When the window loses focus, input, events, sound and the game all stop advancing,
            // but the Back button check above still runs.
            if(IsActive)
            {
                // Basic Engine Subsystems will alwas update

                // Update the devices..
                Engine.Input.Input.Update();

                // Update the event system
                CEventSystem.Instance.Update(fElapsedTime);

                // Update the sound manager
                CSoundManager.Instance.Update(fElapsedTime);

                // Update our game no matter what state we are in
                if(m_Game != null)
                {
                    // A false return from the game's Update is its request to end, so the loop
                    // exits without a separate flag.
                    if(!m_Game.Update(fElapsedTime))
                    {
                        // This mean we should exit the game
                        Exit();
                    }
                }
            }
            

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkBlue);

            // Everything is drawn over the dark blue clear, so any area the rendering manager
            // leaves untouched shows that color.
            CRenderingManager.Instance.Draw();
            
            base.Draw(gameTime);
        }
    }
}
