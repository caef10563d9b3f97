/*
 * Groups the temple's enemy and boss tuning assets under one serializable class. It is not an
 * asset itself, so its references are saved inline wherever a field of this type is serialized.
 * Each property only returns the assigned asset.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public class TempleSettings
    {
        /// <summary>
        /// Unity saves data under field names, so renaming one, such as hakkug or aberrationWorm,
        /// drops the assigned reference from existing data.
        /// </summary>
        [SerializeField]
        private GuardianTotemSettings hakkug;

        [SerializeField]
        private DarkInsectSettings darkInsect;

        [SerializeField]
        private HatchetManSettings hatchetMan;
        
        [SerializeField]
        private SnakeSettings snake;
        
        [SerializeField]
        private TaskMasterSettings taskMaster;

        [SerializeField]
        private GiantRatSettings giantRat;
        
        [SerializeField]
        private SlimeSettings aberrationWorm;
        
        [SerializeField]
        private AberrationSettings aberration;
        
        [SerializeField]
        private SserthrisSettings sserthris;


        public GuardianTotemSettings Hakkug => hakkug;

        public DarkInsectSettings DarkInsect => darkInsect;

        public HatchetManSettings HatchetMan => hatchetMan;

        public SnakeSettings Snake => snake;

        public TaskMasterSettings TaskMaster => taskMaster;

        public GiantRatSettings GiantRat => giantRat;

        public SlimeSettings AberrationWorm => aberrationWorm;

        public AberrationSettings Aberration => aberration;

        public SserthrisSettings Sserthris => sserthris;
    }
}
