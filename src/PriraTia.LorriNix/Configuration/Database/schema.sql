-- PriraTia.LorriNix schema (PostgreSQL): one table per entity, columns named as the entity's properties.
CREATE TABLE users (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    name text, email text, password text, profiletype int NOT NULL DEFAULT 0
);

CREATE TABLE usermobile (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    name text, email text, sessionid text, token text, dttokenexpiration timestamp, dtlastaccess timestamp,
    networkid text, networkname text, channelid text, totalprize numeric(14,2) NOT NULL DEFAULT 0,
    photourl text, participantid text, watchedcount int NOT NULL DEFAULT 0
);

CREATE TABLE menucategory (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    fathermenucategoryid int NOT NULL DEFAULT 0, name text, description text, photopath text
);

CREATE TABLE product (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    fathermenucategoryid int NOT NULL DEFAULT 0, name text, description text, photopath text, pdfpath text,
    isfeatured boolean NOT NULL DEFAULT false, islaunch boolean NOT NULL DEFAULT false
);

CREATE TABLE permission (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    channelid text, description text
);

CREATE TABLE productpermission (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    productid int NOT NULL, channelid text
);

CREATE TABLE productvideo (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    productid int NOT NULL, title text, content text, prize numeric(14,2) NOT NULL DEFAULT 0, "order" int,
    audiotype int NOT NULL DEFAULT 0, videosourcetype int NOT NULL DEFAULT 0, videopath text, mincorrectanswer int
);

CREATE TABLE productvideoquestion (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    productvideoid int NOT NULL, question text, showtime text, answertype int NOT NULL DEFAULT 0
);

CREATE TABLE productvideoquestionitem (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    productvideoquestionid int NOT NULL, answeroption text, answercorrect boolean NOT NULL DEFAULT false
);

CREATE TABLE productquizusermobileanswer (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    usermobileid int NOT NULL, productvideoid int NOT NULL, productquizid int NOT NULL, productquizitemid int NOT NULL DEFAULT 0,
    productquiz text, productquizitem text, answercorrect boolean NOT NULL DEFAULT false, answertype int NOT NULL DEFAULT 0
);

CREATE TABLE productquizusermobileprize (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    usermobileid int NOT NULL, productvideoid int NOT NULL, prize numeric(14,2) NOT NULL DEFAULT 0,
    haswon boolean NOT NULL DEFAULT false, wasintegrated boolean NOT NULL DEFAULT false,
    wasview boolean, dtwasview timestamp, wasviewsecond boolean, dtwasviewsecond timestamp,
    attemptcount int NOT NULL DEFAULT 0, hassecondchance boolean NOT NULL DEFAULT false, rating int, dtrating timestamp,
    answeredquestionscount int NOT NULL DEFAULT 0, correctansweredquestioncount int NOT NULL DEFAULT 0
);

CREATE TABLE productquizusermobiletracking (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    usermobileid int NOT NULL, productquizid int NOT NULL, productquizitemid int NOT NULL, trackingeventtype int NOT NULL
);

CREATE TABLE slider (
    id serial PRIMARY KEY, isactive boolean NOT NULL DEFAULT true,
    dtinsert timestamp NOT NULL DEFAULT now(), dtupdate timestamp NOT NULL DEFAULT now(),
    photopath text, dtbegin timestamp NOT NULL, dtend timestamp NOT NULL, "order" int NOT NULL DEFAULT 0
);
