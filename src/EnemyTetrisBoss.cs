/*
 * Boss with no body of its own, parked off screen with 1 health that damage cannot lower. It
 * fights by sending waves of EnemyLegoAlien blocks across the screen. The constructor prebuilds
 * five wave lists and a final burst of 100 blocks. Update releases the current wave one block at a
 * time and moves to the next list once it is empty and a switch delay has passed. After the fifth
 * wave it lets the whole burst in at once, drops burst blocks as they report removal, and zeroes
 * its health seven seconds later.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
	class EnemyTetrisBoss : Enemy
	{

List<EnemyLegoAlien> blocks;
List<EnemyLegoAlien> blocks1;
List<EnemyLegoAlien> blocks2;
List<EnemyLegoAlien> blocks3;
List<EnemyLegoAlien> blocks4;
List<EnemyLegoAlien> blocks5;
List<EnemyLegoAlien> blocks6;
EnemyLegoAlien leader;
TimeSpan switchClock;
TimeSpan switchSpan;
TimeSpan newBlockSpan;
TimeSpan lastblock;
int phase=1;
bool dying=false;

		public EnemyTetrisBoss(GameplayScreen screen, TimeSpan spawnTime) :base(new
Vector2(-666,-666),Vector2.Zero,screen,spawnTime)
		{
		Health=1;
		blocks = new List<EnemyLegoAlien>();
		blocks1 = new List<EnemyLegoAlien>();
		blocks2 = new List<EnemyLegoAlien>();
		blocks3 = new List<EnemyLegoAlien>();
		blocks4 = new List<EnemyLegoAlien>();
		blocks5 = new List<EnemyLegoAlien>();
		blocks6 = new List<EnemyLegoAlien>();
		// Each of the first four waves holds numberOfBlocks * 10 blocks (50, or 80 on Impossible)
		// and the fifth half that. The 100-block final burst does not scale.
		int numberOfBlocks=5;
		if (screen.Difficulty==Difficulty.Impossible) numberOfBlocks=8;
newBlockSpan=TimeSpan.FromSeconds(0.2);
switchClock = TimeSpan.Zero;
switchSpan=TimeSpan.FromSeconds(13);
leader=GetBlock(screen,100,1,0,0,false);

for (int i=0;i<numberOfBlocks*10;i++)
{
blocks1.Add(GetBlock(screen,400,0,0,-1,false));
}
// blocks always refers to the wave being released, and Update consumes it from the front.
blocks=blocks1;

// Starting at 4, the toggle gives sides 1, 4, 1, ..., so this wave alternates between top and
// bottom.
int side=4;
for (int i=0;i<numberOfBlocks*10;i++)
{
if (side==4) side=1;else side=4;
blocks2.Add(GetBlock(screen,400,0,side,-1,false));
}

for (int i=0;i<numberOfBlocks*10;i++)
{
blocks3.Add(GetBlock(screen,600,0,2,-1,false));
}

for (int i=0;i<numberOfBlocks*10;i++)
{
blocks4.Add(GetBlock(screen,600,0,1,-1,false));
}

// Cycling through sides 0 to 3 sends the fifth wave in from each edge in turn.
side=0;
for (int i=0;i<numberOfBlocks*5;i++)
{
blocks5.Add(GetBlock(screen,400,0,side,-1,false));
side++;
if (side>3) side=0;
}

//disappearing

for (int i=0;i<100;i++)
{
// side carries on from where the fifth wave's loop stopped.
blocks6.Add(GetBlock(screen,0,0,side,-1,true));
side++;
if (side>3) side=0;
}

}

public override void Update(GameTime gameTime) {
base.Update(gameTime);
// One block enters per newBlockSpan. Setting dying stops further releases.
if (ElapsedTime>newBlockSpan+lastblock && blocks.Count>0 && !dying) {
	blocks[0].AddToScreen();
	Screen.AudioManager.PlayCue("tetris_new_brick");
	blocks.RemoveAt(0);
	lastblock=ElapsedTime;
}
switchClock+=gameTime.ElapsedGameTime;
// switchClock counts from the previous switch, so a new wave needs both an empty list and the full
// span. For example, 50 blocks at 0.2 s are out after about 10 s, and the switch comes at 13 s. No
// new wave starts after game over.
if (blocks.Count==0 && switchClock>switchSpan && Screen.ScreenManager.GameState!=GameState.GameOver) { switchClock=TimeSpan.Zero;


if (phase==1)
{
    newBlockSpan=TimeSpan.FromSeconds(0.1);
	blocks=blocks2;
	leader=blocks2[0];
phase=2;
}
else if (phase==2)
{
newBlockSpan=TimeSpan.FromSeconds(0.15);
	blocks=blocks3;
	leader=blocks3[0];
phase=3;
}
else if (phase==3)
        {
	blocks=blocks4;
	leader=blocks4[0];
phase=4;
}
else if (phase==4)
{
newBlockSpan=TimeSpan.FromSeconds(0.15);
switchSpan=TimeSpan.FromSeconds(8);
	blocks=blocks5;leader=blocks5[0];
phase=5;}
else if (!dying)
{
// After the fifth wave, all burst blocks enter together. ElapsedTime restarts so it can time the 7
// seconds before health is zeroed.
dying=true;
foreach (var b in blocks6)
{b.AddToScreen();}
ElapsedTime=TimeSpan.Zero;
}

}

if (dying)
{
for (int i=blocks6.Count-1;i>=0;i--)
{
	// Walked backwards so RemoveAt does not shift entries not yet visited. A block leaves the list
	// once TetrisRemove returns true.
	if (blocks6[i].TetrisRemove())
		{blocks6.RemoveAt(i);}
  }

if (ElapsedTime>TimeSpan.FromSeconds(7))
 {
	// Health is set to 0 here because DecreaseHealth discards all damage.
	Health=0;
}
}
}

public override bool DecreaseHealth(float damage) {
        return false;
    }

        private EnemyLegoAlien GetBlock(GameplayScreen screen, float speed, int textureNumber, 
int side, int type,bool dying) {
	bool shootsAllowed=true;
            // A negative type picks a random piece from 0 to 6 and turns shooting off. Every wave
            // and burst block is built this way.
            if (type<0) {  shootsAllowed=false;
                type = Random.Next(0, 7);
            }
            Color color = Color.White;
            int index = 0;
            // The letter T
            if (type == 0) {
                color = new Color(200,50,255);
                // Random.Next excludes its upper bound, so a T uses sprite index 6 or 7.
                index = Random.Next(6,8);
            } 
            //the letter O
            else if (type == 1) {
                color = Color.Turquoise;
                index = 8;
            } 
            // The letter J
            else if (type == 2) {
                color = Color.Yellow;
                index = Random.Next(9,11);
            } 
            // The letter L
            else if (type == 3) {
                color = Color.OrangeRed;
                index = Random.Next(11,13);
            }
            // The letter I
            else if (type == 4) {
                color = Color.White;
                index = Random.Next(13,17);
            } 
            // The letter S
            else if (type == 5) {
                color = new Color(255,20,150);
                index = Random.Next(17,21);
            } 
            // The letter Z
            else if (type == 6) {
                color = Color.PaleGreen;
                index = Random.Next(21,25);
            }
            Vector2 pos=Vector2.Zero;
            Vector2 speedv=Vector2.Zero;
if (dying)
            {
              // Burst blocks start at x from 1400 to 3399 and move left at 500 plus a quarter of
              // their drawn x. For example, x = 1000 gives speed -750 from 2400, so farther blocks
              // move faster.
              pos=new Vector2(Random.Next(2000),Random.Next(MainGame.TargetResolutionHeight));
              speedv.X=-500-pos.X*0.25f;pos.X+=1400;
            
            }
            else if (side == 2) {
                pos.X = -200;
                // textureNumber 1 enters on a fixed line. Other blocks get a random offset, 92 to
                // 627 for horizontal entries and 148 to 1131 for vertical ones.
                if (textureNumber == 1) {
                    pos.Y = 360;
                } else {
                    pos.Y = 92 + Random.Next(536);
                }
                speedv.X = speed;
            }
            else if (side == 0) {
                pos.X = MainGame.TargetResolutionWidth + 200;
                if (textureNumber == 1) {
                    pos.Y = 360;
                } else {
                    pos.Y = 92 + Random.Next(536);
                }
                speedv.X = -speed;
            } 
            else if (side == 1) {
                pos.Y = -200;
                if (textureNumber == 1) {
                    pos.X = 640;
                } else {
                    pos.X = 148 + Random.Next(984);
                }
                speedv.Y = speed;
            }
            else {
                pos.Y = MainGame.TargetResolutionHeight + 200;
                if (textureNumber == 1) {
                    pos.X = 640;
                } else {
                    pos.X = 148 + Random.Next(984);
                }
                speedv.Y = -speed;
            }
            return new EnemyLegoAlien(pos,speedv,screen,TimeSpan.Zero,color,color,
	index,textureNumber){shootingAllowed=shootsAllowed};
        }
	}
}
