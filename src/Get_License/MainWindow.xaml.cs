/*
 * Gathers the host name, the domain name and the Ethernet and wireless adapters, writes them to a
 * text file on the user's desktop, and picks one adapter's MAC address to show in a text box. The
 * constructor runs this collection once. The file is then read back into one string, which the
 * order button joins with the name, email and company fields and puts into a mailto link. The key
 * handlers stop typing from changing the shown MAC address, and the other handlers close or drag
 * the window or show where the file is.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Input;

namespace Get_License
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// System.Net.NetworkInformation to get network information hostname/macadress/ipadress
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the file's lines joined with no separator; GetMacAddress fills it at its end, and
        /// the order button adds the form fields to it.
        /// </summary>
        string fingerprintInformation = "";
        /// <summary>
        /// Counts every enumerated interface, filtered or not, so it equals 1 only for the first
        /// adapter the system lists.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// MAC address last chosen by GetMacAddress; the key handlers copy it back into the text
        /// box.
        /// </summary>
        string macAddress = "";
        public MainWindow()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because GetMacAddress writes to MacAddressText.
            GetMacAddress();
        }
        public void GetMacAddress()
        {
            // The writer overwrites any earlier file at this path on each run.
            using (StreamWriter w = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt"))
            {
                string hostName = Dns.GetHostName();//From Building blocks get hostname
                w.WriteLine($"Hostname: {hostName}");
                try
                {
                    // If reading the domain name throws, the catch writes a fixed line instead, so
                    // the rest of the file is still written.
                    w.WriteLine($"Domain name: {IPGlobalProperties.GetIPGlobalProperties().DomainName}");//From Building blocks get domain name
                }
                catch (Exception)
                {
                    w.WriteLine("No Domain name registered");
                }
                w.WriteLine("###########################");
                foreach (NetworkInterface netWorkIterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    counter = counter + 1;
                    if (netWorkIterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet || netWorkIterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)//From Building blocks get all adapters of type ethernet or wireless
                    {
                        // Adapters whose description contains any of these words are left out of
                        // both the file and the MAC selection.
                        if (!netWorkIterface.Description.Contains("Virtual") 
                            && !netWorkIterface.Description.Contains("VirtualBox")
                            && !netWorkIterface.Description.Contains("virtual")
                            && !netWorkIterface.Description.Contains("Bluetooth"))
                        {
                            w.WriteLine($"Description: {netWorkIterface.Description} ");
                            w.WriteLine($"Name: {netWorkIterface.Name} ");
                            w.WriteLine($"OpterationalStatus: {netWorkIterface.OperationalStatus} ");
                            w.WriteLine($"NetworkInterfaceType: {netWorkIterface.NetworkInterfaceType} ");
                            w.WriteLine($"MacAdress: {netWorkIterface.GetPhysicalAddress()} ");
                            foreach (UnicastIPAddressInformation ipAddress in netWorkIterface.GetIPProperties().UnicastAddresses)
                            {
                                if (ipAddress.Address.AddressFamily == AddressFamily.InterNetwork)//From Building blocks get all IPv4 addresses
                                {
                                    w.WriteLine($"IPAddress: {ipAddress.Address}");
                                }
                            }
                            w.WriteLine("###########################");
                            // An adapter that is up and whose MAC text does not start with '0' is
                            // taken. Each match overwrites the previous one, so the last matching
                            // adapter in enumeration order wins.
                            if (netWorkIterface.OperationalStatus == OperationalStatus.Up && netWorkIterface.GetPhysicalAddress().ToString()[0] != '0')//as by Building blocks, find connection with status up
                            {
                                macAddress = netWorkIterface.GetPhysicalAddress().ToString();
                                MacAddressText.Text = macAddress;
                            }
                            else
                            {
                                // Reached when the adapter is down or its MAC starts with '0'. The
                                // check counter == 1 limits this to the first interface returned
                                // by GetAllNetworkInterfaces, and only when that interface is
                                // Ethernet.
                                if (counter == 1 && netWorkIterface.GetPhysicalAddress().ToString()[0] != '0' && netWorkIterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)//as by Building block try to get adapter of type Ethernet at least
                                {
                                    macAddress = netWorkIterface.GetPhysicalAddress().ToString();
                                    MacAddressText.Text = macAddress;
                                }
                                else
                                {
                                    if (netWorkIterface.GetPhysicalAddress().ToString()[0] != '0' && netWorkIterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)//if not get wireless card
                                    {
                                        if (netWorkIterface.OperationalStatus == OperationalStatus.Up)//check for wireless with status up
                                        {
                                            macAddress = netWorkIterface.GetPhysicalAddress().ToString();
                                            MacAddressText.Text = macAddress;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // If no adapter matched, the text box stays empty and the user is pointed to the
                // file instead.
                if (MacAddressText.Text == "")
                {
                    MessageBox.Show("Please Find the mac address in the file " + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt", "Couldn't locate the correct mac adress", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
            // Opened only after the writer above has been disposed, so the file holds every line
            // written.
            using (StreamReader sr = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt"))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    // ReadLine drops the line breaks, so "Hostname: PC1" and "Domain name: lan"
                    // become "Hostname: PC1Domain name: lan".
                    fingerprintInformation += line;
                }
                sr.Close();
            }
        }
        private void OrderLicensButton_Click(object sender, RoutedEventArgs e)
        {
            string FullName = FullNameTextbox.Text;
            string Email = EmailTextbox.Text;
            string CompanyName = CompanyNameTextbox.Text;
            string mailSubject = "MAC Address";
            string customerService = "licensing@vendor.example";
            // All three fields must be non-empty; otherwise no mail is started and the error label
            // is shown instead.
            if (FullName != "" && Email != "" && CompanyName != "")
            {
                fingerprintInformation = fingerprintInformation + " Name: " + FullName + " Email: " + Email + " Company: " + CompanyName;
                // Only the body is escaped with Uri.EscapeDataString, so spaces and '#' characters
                // in the fingerprint cannot break the link's query.
                string mailtoLink = string.Format("mailto:{0}?subject={1}&body={2}", customerService, mailSubject, Uri.EscapeDataString(fingerprintInformation));
                System.Diagnostics.Process.Start(mailtoLink);
            }
            else
            {
                errorLabel.Visibility = Visibility.Visible;
                errorLabel.Content = "Please fill in all fields!";
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the window by pressing on the image; DragMove works only while
            // the left mouse button is pressed.
            DragMove();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same dragging behaviour as the image handler, for presses on the border.
            DragMove();
        }

        private void ManuelMail_Click(object sender, RoutedEventArgs e)
        {
            // Gives the file path to users whose mail client does not open; the OK or Cancel
            // result is ignored.
            MessageBox.Show("If you are unable to open mail, please send the following file: " + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt to licensing@vendor.example", "Help - licensing@vendor.example", MessageBoxButton.OKCancel, MessageBoxImage.Information);
        }

        private void MacAddressText_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void MacAddressText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Resets the text before each key is handled, so the box keeps showing the chosen MAC.
            MacAddressText.Text = macAddress;
        }

        private void MacAddressText_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Resets the text again after the key is released, undoing any change the key made in
            // between.
            MacAddressText.Text = macAddress;
        }
    }
}
