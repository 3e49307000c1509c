// Stand-in for the maker's native router discovery libraries TOTR64Device6.dll / TOTR64Device3.dll,
// which can't be had. It does the real work over the network: an SSDP M-SEARCH for TR-064 devices
// (multicast, and unicast to the given gateway), then an HTTP GET of each answer's LOCATION, from
// whose device description the service list (serviceType and controlURL of every <service>) is
// taken. The MAC of a responder comes from the ARP table, or from the local interface that owns its
// address. Entry points and result codes follow the P/Invoke declarations in 033 Module.cs; strings
// are returned in malloc'ed buffers, which the caller frees (Marshal.FreeHGlobal).
// The SSDP port is 1900 unless the environment variable TOTR64DEVICE_SSDP_PORT names another.
#include <arpa/inet.h>
#include <errno.h>
#include <ifaddrs.h>
#include <linux/if_packet.h>
#include <netdb.h>
#include <net/if.h>
#include <netinet/in.h>
#include <poll.h>
#include <sys/socket.h>
#include <unistd.h>

#include <atomic>
#include <chrono>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <mutex>
#include <set>
#include <sstream>
#include <string>
#include <vector>

namespace
{
const int RESULT_SUCCESS = 0;
const int RESULT_FILE_NOT_FOUND = 2;      // no router answered
const int RESULT_INVALID_INDEX = 1413;    // no router with that index
const int RESULT_CANCELLED = 1223;        // Break was called during the search
const int RESULT_INVALID_HANDLE = 6;

struct Router
{
    std::string location, server, st, usn, mac, ipport, services;
};

struct Instance
{
    std::vector<Router> routers;
    std::atomic<bool> breakRequested{false};
    bool trace = false;
};

std::mutex g_lock;
std::set<Instance*> g_instances;

bool Alive(Instance* inst)
{
    std::lock_guard<std::mutex> guard(g_lock);
    return g_instances.count(inst) != 0;
}

void Trace(Instance* inst, const std::string& text)
{
    if (inst->trace)
        fprintf(stderr, "TOTR64Device: %s\n", text.c_str());
}

char* Copy(const std::string& text, int* len)
{
    *len = (int)text.size();
    if (text.empty())
        return nullptr;
    char* buffer = (char*)malloc(text.size() + 1);
    memcpy(buffer, text.c_str(), text.size() + 1);
    return buffer;
}

std::string Trim(const std::string& s)
{
    size_t b = s.find_first_not_of(" \t\r\n");
    size_t e = s.find_last_not_of(" \t\r\n");
    return b == std::string::npos ? "" : s.substr(b, e - b + 1);
}

std::string Header(const std::string& message, const char* name)
{
    std::istringstream lines(message);
    std::string line;
    size_t n = strlen(name);
    while (std::getline(lines, line))
    {
        if (line.size() > n && line[n] == ':' && strncasecmp(line.c_str(), name, n) == 0)
            return Trim(line.substr(n + 1));
    }
    return "";
}

int SsdpPort()
{
    const char* value = getenv("TOTR64DEVICE_SSDP_PORT");
    int port = value ? atoi(value) : 0;
    return port > 0 ? port : 1900;
}

// Splits http://host[:port]/path.
bool ParseUrl(const std::string& url, std::string& host, int& port, std::string& path)
{
    const std::string scheme = "http://";
    if (url.compare(0, scheme.size(), scheme) != 0)
        return false;
    std::string rest = url.substr(scheme.size());
    size_t slash = rest.find('/');
    std::string hostport = rest.substr(0, slash);
    path = slash == std::string::npos ? "/" : rest.substr(slash);
    size_t colon = hostport.find(':');
    host = hostport.substr(0, colon);
    port = colon == std::string::npos ? 80 : atoi(hostport.c_str() + colon + 1);
    return !host.empty() && port > 0;
}

std::string HttpGet(const std::string& host, int port, const std::string& path, int timeoutMs)
{
    addrinfo hints{}, *res = nullptr;
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host.c_str(), std::to_string(port).c_str(), &hints, &res) != 0)
        return "";
    int s = socket(AF_INET, SOCK_STREAM, 0);
    timeval tv{timeoutMs / 1000, (timeoutMs % 1000) * 1000};
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    setsockopt(s, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    std::string response;
    // The runtime that calls in interrupts system calls with signals (EINTR): each call is resumed.
    bool connected = connect(s, res->ai_addr, res->ai_addrlen) == 0;
    if (!connected && errno == EINTR)
    {
        pollfd p{s, POLLOUT, 0};
        int ready;
        while ((ready = poll(&p, 1, timeoutMs)) < 0 && errno == EINTR)
            ;
        int error = 0;
        socklen_t errorLen = sizeof error;
        connected = ready > 0 && getsockopt(s, SOL_SOCKET, SO_ERROR, &error, &errorLen) == 0 && error == 0;
    }
    if (connected)
    {
        std::string request = "GET " + path + " HTTP/1.0\r\nHost: " + host + ":" + std::to_string(port) +
                              "\r\nConnection: close\r\n\r\n";
        for (size_t sent = 0; sent < request.size();)
        {
            ssize_t n = send(s, request.data() + sent, request.size() - sent, 0);
            if (n < 0 && errno == EINTR)
                continue;
            if (n <= 0)
                break;
            sent += n;
        }
        char buffer[4096];
        ssize_t n;
        while ((n = recv(s, buffer, sizeof buffer, 0)) > 0 || (n < 0 && errno == EINTR))
        {
            if (n > 0)
                response.append(buffer, n);
        }
    }
    close(s);
    freeaddrinfo(res);
    size_t body = response.find("\r\n\r\n");
    if (response.compare(0, 9, "HTTP/1.1 ") != 0 && response.compare(0, 9, "HTTP/1.0 ") != 0)
        return "";
    if (response.compare(9, 3, "200") != 0 || body == std::string::npos)
        return "";
    return response.substr(body + 4);
}

std::string Element(const std::string& xml, size_t from, size_t to, const char* name)
{
    std::string open = std::string("<") + name + ">";
    std::string close = std::string("</") + name + ">";
    size_t b = xml.find(open, from);
    if (b == std::string::npos || b >= to)
        return "";
    b += open.size();
    size_t e = xml.find(close, b);
    if (e == std::string::npos || e > to)
        return "";
    return Trim(xml.substr(b, e - b));
}

// One "<service><serviceType>..</serviceType><controlURL>..</controlURL></service>" per service of the
// device description, embedded devices included.
std::string ServiceList(const std::string& description)
{
    std::string list;
    size_t pos = 0;
    while ((pos = description.find("<service>", pos)) != std::string::npos)
    {
        size_t end = description.find("</service>", pos);
        if (end == std::string::npos)
            break;
        std::string type = Element(description, pos, end, "serviceType");
        std::string control = Element(description, pos, end, "controlURL");
        if (!type.empty())
            list += "<service><serviceType>" + type + "</serviceType><controlURL>" + control + "</controlURL></service>";
        pos = end;
    }
    return list;
}

std::string FormatMac(const unsigned char* b)
{
    char text[18];
    snprintf(text, sizeof text, "%02X-%02X-%02X-%02X-%02X-%02X", b[0], b[1], b[2], b[3], b[4], b[5]);
    return text;
}

// The hardware address of ip: from the ARP table, else from the local interface holding ip.
std::string MacOf(const std::string& ip)
{
    std::ifstream arp("/proc/net/arp");
    std::string line;
    std::getline(arp, line);
    while (std::getline(arp, line))
    {
        std::istringstream fields(line);
        std::string address, hwtype, flags, mac;
        fields >> address >> hwtype >> flags >> mac;
        if (address == ip && mac != "00:00:00:00:00:00")
        {
            for (char& c : mac)
                c = c == ':' ? '-' : toupper(c);
            return mac;
        }
    }
    ifaddrs* list = nullptr;
    if (getifaddrs(&list) != 0)
        return "";
    std::string name, mac;
    for (ifaddrs* a = list; a; a = a->ifa_next)
    {
        if (a->ifa_addr && a->ifa_addr->sa_family == AF_INET)
        {
            char text[INET_ADDRSTRLEN];
            inet_ntop(AF_INET, &((sockaddr_in*)a->ifa_addr)->sin_addr, text, sizeof text);
            if (ip == text)
                name = a->ifa_name;
        }
    }
    for (ifaddrs* a = list; a && !name.empty(); a = a->ifa_next)
    {
        if (a->ifa_addr && a->ifa_addr->sa_family == AF_PACKET && name == a->ifa_name)
            mac = FormatMac(((sockaddr_ll*)a->ifa_addr)->sll_addr);
    }
    freeifaddrs(list);
    return mac;
}

int Find(Instance* inst, const char* gateway, const char* adapter, int duration)
{
    inst->routers.clear();
    inst->breakRequested = false;
    std::string gatewayIP = gateway ? gateway : "";
    int port = SsdpPort();

    int s = socket(AF_INET, SOCK_DGRAM, 0);
    if (adapter && *adapter)
    {
        sockaddr_in local{};
        local.sin_family = AF_INET;
        inet_pton(AF_INET, adapter, &local.sin_addr);
        bind(s, (sockaddr*)&local, sizeof local);
        setsockopt(s, IPPROTO_IP, IP_MULTICAST_IF, &local.sin_addr, sizeof local.sin_addr);
    }
    std::string search = "M-SEARCH * HTTP/1.1\r\nHOST: 239.255.255.250:" + std::to_string(port) +
                         "\r\nMAN: \"ssdp:discover\"\r\nMX: 2\r\nST: urn:dslforum-org:device:InternetGatewayDevice:1\r\n\r\n";
    sockaddr_in target{};
    target.sin_family = AF_INET;
    target.sin_port = htons(port);
    inet_pton(AF_INET, "239.255.255.250", &target.sin_addr);
    sendto(s, search.data(), search.size(), 0, (sockaddr*)&target, sizeof target);
    if (!gatewayIP.empty() && inet_pton(AF_INET, gatewayIP.c_str(), &target.sin_addr) == 1)
        sendto(s, search.data(), search.size(), 0, (sockaddr*)&target, sizeof target);
    Trace(inst, "M-SEARCH sent, gateway " + gatewayIP + ", port " + std::to_string(port));

    auto deadline = std::chrono::steady_clock::now() + std::chrono::seconds(duration > 0 ? duration : 1);
    bool gatewayFound = false;
    while (!inst->breakRequested && !gatewayFound && std::chrono::steady_clock::now() < deadline)
    {
        pollfd p{s, POLLIN, 0};
        if (poll(&p, 1, 100) <= 0)
            continue;
        char buffer[2048];
        sockaddr_in from{};
        socklen_t fromLen = sizeof from;
        ssize_t n = recvfrom(s, buffer, sizeof buffer - 1, 0, (sockaddr*)&from, &fromLen);
        if (n <= 0)
            continue;
        std::string answer(buffer, n);
        if (answer.compare(0, 12, "HTTP/1.1 200") != 0)
            continue;
        Router router;
        router.location = Header(answer, "LOCATION");
        router.server = Header(answer, "SERVER");
        router.st = Header(answer, "ST");
        router.usn = Header(answer, "USN");
        bool known = false;
        for (const Router& r : inst->routers)
            known = known || r.location == router.location;
        std::string host, path;
        int httpPort;
        if (known || !ParseUrl(router.location, host, httpPort, path))
            continue;
        std::string description = HttpGet(host, httpPort, path, 5000);
        router.services = ServiceList(description);
        router.ipport = host + ":" + std::to_string(httpPort);
        char fromText[INET_ADDRSTRLEN];
        inet_ntop(AF_INET, &from.sin_addr, fromText, sizeof fromText);
        router.mac = MacOf(fromText);
        Trace(inst, "answer from " + std::string(fromText) + ", location " + router.location);
        inst->routers.push_back(router);
        gatewayFound = gatewayIP == fromText;
    }
    close(s);
    if (inst->breakRequested)
        return RESULT_CANCELLED;
    return inst->routers.empty() ? RESULT_FILE_NOT_FOUND : RESULT_SUCCESS;
}
}

extern "C"
{
int TOTR64Device_Init(void** instance, int traceOn)
{
    Instance* inst = new Instance();
    inst->trace = traceOn != 0;
    std::lock_guard<std::mutex> guard(g_lock);
    g_instances.insert(inst);
    *instance = inst;
    return RESULT_SUCCESS;
}

int TOTR64Device_Cleanup(void* instance)
{
    std::lock_guard<std::mutex> guard(g_lock);
    if (g_instances.erase((Instance*)instance) == 0)
        return RESULT_INVALID_HANDLE;
    delete (Instance*)instance;
    return RESULT_SUCCESS;
}

int TOTR64Device_Break(void* instance)
{
    if (!Alive((Instance*)instance))
        return RESULT_INVALID_HANDLE;
    ((Instance*)instance)->breakRequested = true;
    return RESULT_SUCCESS;
}

int TOTR64Device_FindRouterEx(const char* gatewayIP, int duration, void* instance)
{
    if (!Alive((Instance*)instance))
        return RESULT_INVALID_HANDLE;
    return Find((Instance*)instance, gatewayIP, nullptr, duration);
}

int TOTR64Device_FindRouterExEx(const char* gatewayIP, const char* adapterIP, int duration, void* instance)
{
    if (!Alive((Instance*)instance))
        return RESULT_INVALID_HANDLE;
    return Find((Instance*)instance, gatewayIP, adapterIP, duration);
}

// Type 1 LOCATION, 2 SERVER, 3 ST, 4 USN, 5 the MAC address of the router.
int TOTR64Device_GetSSDPData(int index, int type, char** data, int* length, void* instance)
{
    Instance* inst = (Instance*)instance;
    if (!Alive(inst))
        return RESULT_INVALID_HANDLE;
    if (index < 0 || index >= (int)inst->routers.size())
        return RESULT_INVALID_INDEX;
    const Router& r = inst->routers[index];
    const std::string* values[] = {&r.location, &r.server, &r.st, &r.usn, &r.mac};
    if (type < 1 || type > 5)
        return RESULT_INVALID_INDEX;
    *data = Copy(*values[type - 1], length);
    return RESULT_SUCCESS;
}

int TOTR64Device_GetServiceList(int index, char** services, int* servicesLength, char** ipport, int* ipportLength, void* instance)
{
    Instance* inst = (Instance*)instance;
    if (!Alive(inst))
        return RESULT_INVALID_HANDLE;
    if (index < 0 || index >= (int)inst->routers.size())
        return RESULT_INVALID_INDEX;
    *services = Copy(inst->routers[index].services, servicesLength);
    *ipport = Copy(inst->routers[index].ipport, ipportLength);
    return RESULT_SUCCESS;
}
}
