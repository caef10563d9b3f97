/*
 * Gathers the settings assets for the 21 enemies of the Cathedral area into one serializable
 * block, so that one holder can hand out each enemy's tuning. The class has no base type.
 * [Serializable] lets Unity store it inside whatever asset or component declares a field of this
 * type. Each slot is private with SerializeField and read through a get-only property, so code
 * cannot reassign the references. The settings classes shown here expose public fields, though, so
 * their contents can still be changed through the returned reference.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public class CathedralSettings
    {
        [SerializeField] 
        private AmonSettings amon;
        [SerializeField]
        private BlackVirtueSettings blackVirtue;

        [SerializeField]
        private EloriaSettings eloria;

        [SerializeField] 
        private EloriaCorruptionSettings eloriaCorruption;

        [SerializeField] 
        private DanuStageASettings danuStageA;
        
        [SerializeField]
        private DanuStageBSettings danuStageB;
        
        [SerializeField] 
        private DarkBeastSettings darkBeast;
        
        [SerializeField] 
        private EletricDeepOneSettings eletricDeepOne;
        
        [SerializeField] 
        private FlameGhostSettings flameGhost;
        
        [SerializeField] 
        private GargoyleSettings gargoyle;
        
        [SerializeField]
        private SwordKnightSettings swordKnight;

        [SerializeField]
        private SpikeSlimeSettings spikeSlime;

        [SerializeField]
        private OldLadySettings oldLady;
        
        /// <summary>
        /// The field is named bloodBat but typed BatSettings, and its property keeps the BloodBat
        /// name.
        /// </summary>
        [SerializeField]
        private BatSettings bloodBat;
        
        [SerializeField]
        private BowManSettings bowMan;

        [SerializeField]
        private SpearKnightSettings spearKnight;

        [SerializeField]
        private BishopSettings bishop;

        [SerializeField]
        private DiscKnightSettings discKnight;

        [SerializeField]
        private LazyCultistSettings lazyCultist;

        [SerializeField]
        private GiantKnightSettings giantKnight;
        
        [SerializeField]
        private MeteorMageSettings meteorMage;
        
        /// <summary>
        /// An unassigned slot compares equal to null, so any of these getters can return null.
        /// </summary>
        public AmonSettings Amon => amon;

        public BlackVirtueSettings BlackVirtue => blackVirtue;

        public EloriaSettings Eloria => eloria;

        public EloriaCorruptionSettings EloriaCorruption => eloriaCorruption;

        public DanuStageASettings DanuStageA => danuStageA;

        public DanuStageBSettings DanuStageB => danuStageB;

        public DarkBeastSettings DarkBeast => darkBeast;

        public EletricDeepOneSettings EletricDeepOne => eletricDeepOne;

        public FlameGhostSettings FlameGhost => flameGhost;

        public GargoyleSettings Gargoyle => gargoyle;

        public SwordKnightSettings SwordKnight => swordKnight;

        public SpikeSlimeSettings SpikeSlime => spikeSlime;

        public OldLadySettings OldLady => oldLady;

        public BatSettings BloodBat => bloodBat;

        public BowManSettings BowMan => bowMan;

        public SpearKnightSettings SpearKnight => spearKnight;

        public BishopSettings Bishop => bishop;

        public DiscKnightSettings DiscKnight => discKnight;

        public LazyCultistSettings LazyCultist => lazyCultist;

        public GiantKnightSettings GiantKnight => giantKnight;
        
        public MeteorMageSettings MeteorMage => meteorMage;

    }
}
