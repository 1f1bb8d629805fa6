/*
 * Writes ten probe parameters. start() attaches to setprobeparahandler and sends para1 to para10
 * in that order with setprobepara. Each reply then calls handler with true until stop() detaches
 * it. There is no path that reports false.
 */
namespace ModbusRunner
{
    class SetProbeparaSession : Session
    {
        /// <summary>
        /// Any Para property left unset is sent as 0.
        /// </summary>
        float para1;
        float para2;
        float para3;
        float para4;
        float para5;
        float para6;
        float para7;
        float para8;
        float para9;
        float para10;
        public ResultHandler handler;

        public SetProbeparaSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public float Para1
        {
            get { return para1; }
            set { para1 = value; }
        }

        public float Para2
        {
            get { return para2; }
            set { para2 = value; }
        }

        public float Para3
        {
            get { return para3; }
            set { para3 = value; }
        }

        public float Para4
        {
            get { return para4; }
            set { para4 = value; }
        }

        public float Para5
        {
            get { return para5; }
            set { para5 = value; }
        }

        public float Para6
        {
            get { return para6; }
            set { para6 = value; }
        }

        public float Para7
        {
            get { return para7; }
            set { para7 = value; }
        }

        public float Para8
        {
            get { return para8; }
            set { para8 = value; }
        }

        public float Para9
        {
            get { return para9; }
            set { para9 = value; }
        }

        public float Para10
        {
            get { return para10; }
            set { para10 = value; }
        }


        public void start()
        {
            stack.responsehandler.setprobeparahandler += setprobeParahandler;
            // Argument order follows the numbering, so assigning a value to the wrong property
            // moves it to another position in the request.
            stack.setprobepara(para1,para2,para3,para4,para5,para6,para7,para8,para9,para10);
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= setprobeParahandler;
        }

        void setprobeParahandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }
    }
}
