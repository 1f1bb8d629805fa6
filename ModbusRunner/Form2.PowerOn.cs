/*
 * Runs two serial sessions from the form. One is started by a button and sends a probe selection
 * chosen from the combo box. The other reports its reply or its timeout through resphkb. Each
 * session is created, wired to callbacks and started. Whichever callback fires first detaches the
 * handlers, stops and destroys the session and clears its field, so any later callback finds null
 * and does nothing.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
namespace ModbusRunner
{
    public partial class Form2 : Form
    {
        private void resphkbhandlere(bool result)
        {
            // The reply reports its result; the timeout path reports failure as well.
            resphkb(result);
            if (null != setprobeusercalsession)
            {
                // Handlers are removed before stop and destroy so that nothing calls back into
                // this teardown. Removing a newly built delegate works because delegate removal
                // matches on target and method.
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resphkbtimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resphkbhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// This is the timeout counterpart of the result handler. It reports false and then does
        /// the same teardown.
        /// </summary>
        private void resphkbtimeout()
        {
            resphkb(false);
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resphkbtimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resphkbhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        private void button76_Click(object sender, EventArgs e)
        {
            // The default 5 is kept when the combo box text matches none of the four names. For
            // example, "pH" gives 4 and an empty selection gives 5.
            byte proid = 5;
            setpropowonsession = new SetProPowOnSession(slaveid);
            setpropowonsession.expirehandler += new OutTimeHandler(setpowontimeout);
            if (setpropowonsession.create(port.Text))
            {
                if (comboBox1.Text == "DO") proid = 1;
                else if (comboBox1.Text == "TUR") proid = 2;
                else if (comboBox1.Text == "CT") proid = 3;
                else if (comboBox1.Text == "pH") proid = 4;
                setpropowonsession.Select = proid;
                setpropowonsession.gethandler += new StopSeqSessionHandler(setpowonhandler);
                setpropowonsession.rawdatareporter += new RawDataReport(updatemessage);
                setpropowonsession.start();
            }
            else
            {
                // Only the expiry handler was attached before create failed, so it is the only
                // handler removed.
                setpropowonsession.expirehandler -= new OutTimeHandler(setpowontimeout);
                setpropowonsession.destroy();
                setpropowonsession = null;
            }
        }
        private void setpowontimeout()
        {
            if (null != setpropowonsession)
            {
                setpropowonsession.expirehandler -= new OutTimeHandler(setpowontimeout);
                setpropowonsession.gethandler -= new StopSeqSessionHandler(setpowonhandler);
                setpropowonsession.rawdatareporter -= new RawDataReport(updatemessage);
                setpropowonsession.stop();
                setpropowonsession.destroy();
                setpropowonsession = null;
            }
        }
        private void setpowonhandler()
        {
            // A reply needs no result reporting here, so it reuses the timeout teardown. Its null
            // check makes a second call harmless.
            setpowontimeout();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
