using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;

namespace App
{
    /// <summary>
    /// A serial connection to a device (a modem, a receiver) over System.IO.Ports: opened with
    /// its line settings, it sends commands and reads their answers.
    /// </summary>
    internal sealed class PortConnection
    {
        private SerialPort port;

        /// <summary>
        /// Opens portName with the line settings given (data bits, parity as System.IO.Ports'
        /// Parity number, stop bits; a baud rate of 0 keeps the port's own). address, service and
        /// pin are for Bluetooth links, which a serial port does not use; timeout is the read
        /// timeout in milliseconds (0: one second). False when the port cannot be opened.
        /// </summary>
        public bool Open(string portName, int baudRate, int dataBits, int parity, int stopBits, string address, string service, string pin, Handshake handshake, int timeout, ISynchronizeInvoke owner)
        {
            Close();
            try
            {
                this.port = new SerialPort(portName);
                if (baudRate > 0)
                {
                    this.port.BaudRate = baudRate;
                }
                if (dataBits > 0)
                {
                    this.port.DataBits = dataBits;
                }
                this.port.Parity = (Parity)parity;
                this.port.StopBits = stopBits > 0 ? (StopBits)stopBits : StopBits.One;
                this.port.Handshake = handshake;
                this.port.ReadTimeout = timeout > 0 ? timeout : 1000;
                this.port.WriteTimeout = this.port.ReadTimeout;
                this.port.Open();
                return true;
            }
            catch (Exception)
            {
                this.port = null;
                return false;
            }
        }

        /// <summary>
        /// Sends command and gives what the device answers until it ends with OK or ERROR, or
        /// until the read timeout; true when the answer is OK.
        /// </summary>
        public bool SendCommand(string command, out string response)
        {
            response = "";
            if (this.port == null || !this.port.IsOpen)
            {
                return false;
            }
            try
            {
                this.port.DiscardInBuffer();
                this.port.Write(command);
                DateTime end = DateTime.Now.AddMilliseconds(this.port.ReadTimeout);
                while (DateTime.Now < end)
                {
                    response += this.port.ReadExisting();
                    string trimmed = response.TrimEnd();
                    if (trimmed.EndsWith("OK"))
                    {
                        response = trimmed.Substring(0, trimmed.Length - 2);
                        return true;
                    }
                    if (trimmed.EndsWith("ERROR"))
                    {
                        return false;
                    }
                    Thread.Sleep(20);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void Close()
        {
            if (this.port != null)
            {
                try
                {
                    this.port.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Closes the port and lets it go; a later Open makes a new one.</summary>
        public void Release(bool disposing)
        {
            Close();
            if (this.port != null && disposing)
            {
                this.port.Dispose();
            }
            this.port = null;
        }
    }
}
