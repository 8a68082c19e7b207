CREATE DATABASE pubs;
CREATE TABLE pubs.jobs (job_desc varchar(50), min_lvl tinyint, max_lvl tinyint);
